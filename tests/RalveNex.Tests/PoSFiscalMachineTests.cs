using Newtonsoft.Json.Linq;
using PoSFiscalMachine;
using Xunit;

namespace RalveNex.Tests
{
    // The NorviRa events as Form1 hands them to PosServer, and the printer rules they rest on,
    // against the printer stand-in.
    [Collection("stand-ins")]
    public class PoSFiscalMachineTests : IDisposable
    {
        private readonly StandIns standIns;
        private readonly Tfhka printer = new Tfhka(StandIns.PrinterPort, false);
        private readonly PosServer posServer = new PosServer(null);

        public PoSFiscalMachineTests(StandIns standIns)
        {
            this.standIns = standIns;
            posServer.Fm = new FiscalMachine(printer, false, 2u);
        }

        public void Dispose()
        {
            printer.CloseFpctrl();
        }

        private JObject Ask(string message)
        {
            return JObject.Parse(posServer.HandleClientComm(message));
        }

        private string LastPrinted()
        {
            var documents = File.ReadAllText(standIns.Paper).Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
            return documents.Last();
        }

        [Fact]
        public void PingIsAnsweredWithPongThatStartsNoLoop()
        {
            var reply = posServer.HandleClientComm("{ \"event\": \"ping\", \"payload\": \"Ping NorviRa\" }");
            Assert.Equal("pong", (string)JObject.Parse(reply)["event"]);
            Assert.DoesNotContain("Ping NorviRa", reply);
        }

        [Fact]
        public void FiscalInfoGivesThePrintersRifSerialAndRates()
        {
            var info = Ask("{\"event\":\"fiscal_info\"}")["payload"];
            Assert.Equal("J-12345678-9", (string)info["vat"]);
            Assert.Equal("Z1A1234567", (string)info["serial"]);
            Assert.Equal(new[] { 16m, 8m, 31m }, info["taxes"].Values<decimal>());
        }

        [Fact]
        public void PrintInvoicePrintsEachRateAndReturnsTheNextNumber()
        {
            const string invoice = "{\"event\":\"print_invoice\",\"payload\":{\"customer_name\":\"Ana Rojas\",\"customer_vat\":\"V-12345678\",\"items\":[" +
                "{\"description\":\"Arroz\",\"price\":2.5,\"count\":1,\"tax\":0},{\"description\":\"Pan\",\"price\":1.25,\"count\":2,\"tax\":1}," +
                "{\"description\":\"Queso\",\"price\":10,\"count\":0.5,\"tax\":2},{\"description\":\"Vino\",\"price\":30,\"count\":1,\"tax\":3}]}}";
            var first = (int)Ask(invoice)["payload"]["invoice"];
            var second = (int)Ask(invoice)["payload"]["invoice"];
            Assert.Equal(first + 1, second);
            // 2.50 exempt + 2.50 at 16 % + 5.00 at 8 % + 30.00 at 31 %
            Assert.Equal($"FACTURA {second:00000000}\nAna Rojas\nV-12345678\nArroz 1 x 2.5 (E) 2.50\nPan 2 x 1.25 (G1 16%) 2.50\n" +
                "Queso 0.5 x 10 (G2 8%) 5.00\nVino 1 x 30 (G3 31%) 30.00\nTOTAL 50.10\nEFECTIVO 50.10", LastPrinted());
        }

        [Fact]
        public void ItemFramesFollowTheRateAndThePriceDecimals()
        {
            Assert.Equal("\"0000001250" + "00000500" + "Queso", posServer.Fm.ItemCommand(2, 12.5m, 0.5m, "Queso"));
            Assert.Equal("#0000012500" + "00002000" + "Queso", new FiscalMachine(printer, false, 3u).ItemCommand(3, 12.5m, 2m, "Queso"));
            Assert.Throws<ArgumentException>(() => posServer.Fm.ItemCommand(4, 1m, 1m, "Queso"));
            Assert.Throws<ArgumentException>(() => posServer.Fm.ItemCommand(1, 100000000m, 1m, "Casa"));
        }

        [Fact]
        public void ReportsArePrintedAndZCountsUp()
        {
            Assert.Equal("OK", (string)Ask("{\"event\":\"report_x\"}")["payload"]);
            Assert.StartsWith("REPORTE X", LastPrinted());
            var z = (int)Ask("{\"event\":\"report_z\"}")["payload"]["z"];
            Assert.Equal(z + 1, (int)Ask("{\"event\":\"report_z\"}")["payload"]["z"]);
            Assert.StartsWith($"REPORTE Z {z + 1:0000}\nFACTURAS 0\nVENTAS 0", LastPrinted());
        }

        [Fact]
        public void ErrorsAreRepliedNotThrown()
        {
            Assert.NotNull(Ask("not json")["error"]);
            Assert.Equal("Evento desconocido: reboot", (string)Ask("{\"event\":\"reboot\"}")["error"]);
            Assert.Equal("La factura no tiene items", (string)Ask("{\"event\":\"print_invoice\",\"payload\":{\"items\":[]}}")["error"]);
            // an item the printer refuses (quantity zero) cancels the open invoice
            var refused = Ask("{\"event\":\"print_invoice\",\"payload\":{\"customer_name\":\"Ana\",\"customer_vat\":\"V-1\",\"items\":[{\"description\":\"Pan\",\"price\":1,\"count\":0,\"tax\":1}]}}");
            Assert.Equal("print_invoice", (string)refused["event"]);
            Assert.Contains("rechazo o no respondio", (string)refused["error"]);
            Assert.Equal("FACTURA ANULADA\nAna\nV-1", LastPrinted());
            posServer.Fm = null;
            Assert.Equal("No hay impresora fiscal conectada", (string)Ask("{\"event\":\"fiscal_info\"}")["error"]);
        }
    }
}
