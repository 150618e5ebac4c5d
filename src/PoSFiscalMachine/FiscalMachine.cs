using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Serilog;

namespace PoSFiscalMachine
{
    // A connected fiscal printer: its R.I.F., registration number and VAT rates, read on creation,
    // and the documents it prints: invoices paid in full in cash, and the X and Z reports.
    public class FiscalMachine
    {
        // The item frame's first character, by tax: exempt, then the printer's three VAT rates.
        private const string TaxMarks = " !\"#";

        private readonly Tfhka printer;
        private readonly bool debug;
        private readonly uint decimals;

        public FiscalMachine(Tfhka printer, bool debug, uint decimals)
        {
            this.printer = printer;
            this.debug = debug;
            this.decimals = decimals;
            var status = ReadStatus("S1", 8);
            if (status != null)
            {
                Fm_vat = status[6];
                Fm_serial = status[7];
            }
            var rates = ReadStatus("S3", 4);
            if (rates != null)
                Fm_taxes.AddRange(rates.Skip(1).Take(3).Select(rate => decimal.Parse(rate, CultureInfo.InvariantCulture) / 100));
        }

        public string Fm_vat { get; }
        public string Fm_serial { get; }
        public List<decimal> Fm_taxes { get; } = new List<decimal>();

        // tax: 0 exempt, 1 to 3 the printer's rates; price with `decimals` decimals, count with 3.
        public string ItemCommand(int tax, decimal price, decimal count, string description)
        {
            if (tax < 0 || tax >= TaxMarks.Length)
                throw new ArgumentException($"Impuesto {tax} desconocido: va de 0 (exento) a 3");
            var scaledPrice = Math.Round(price * (decimal)Math.Pow(10, decimals));
            var scaledCount = Math.Round(count * 1000);
            if (scaledPrice < 0 || scaledPrice >= 10000000000m || scaledCount < 0 || scaledCount >= 100000000m)
                throw new ArgumentException($"Precio o cantidad de {description} fuera de lo que la impresora admite");
            return TaxMarks[tax] + scaledPrice.ToString("0000000000") + scaledCount.ToString("00000000") + description;
        }

        // Prints an invoice paid in full in cash; returns its number.
        public int PrintInvoice(string customerName, string customerVat, IEnumerable<(string Description, decimal Price, decimal Count, int Tax)> items)
        {
            var commands = new List<string> { "i01" + customerName, "i02" + customerVat };
            commands.AddRange(items.Select(item => ItemCommand(item.Tax, item.Price, item.Count, item.Description)));
            commands.Add("101");
            try
            {
                commands.ForEach(Send);
            }
            catch
            {
                printer.SendCmd("7");
                throw;
            }
            return ReadCounter(3);
        }

        public void ReportX()
        {
            Send("I0X");
        }

        // Prints the Z report; returns its number.
        public int ReportZ()
        {
            Send("I0Z");
            return ReadCounter(5);
        }

        private void Send(string cmd)
        {
            if (!printer.SendCmd(cmd))
                throw Unanswered(cmd);
        }

        private static InvalidOperationException Unanswered(string cmd)
        {
            return new InvalidOperationException($"La impresora rechazo o no respondio el comando {cmd}");
        }

        // A counter of status S1, read back after printing: 3 the last invoice, 5 the last Z report.
        private int ReadCounter(int field)
        {
            return int.Parse(ReadStatus("S1", 8)?[field] ?? throw Unanswered("S1"));
        }

        // The fields of a status answer, or null when it has fewer than `count`.
        private string[] ReadStatus(string cmd, int count)
        {
            var fields = printer.QueryCmd(cmd)?.Split('\n');
            if (debug)
                Log.Debug($"Estado {cmd}: {(fields == null ? "sin respuesta" : string.Join(" | ", fields))}");
            return fields != null && fields.Length >= count ? fields : null;
        }
    }
}
