using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;

namespace PoSFiscalMachine
{
    // Answers the NorviRa server's messages, {"event": NAME, "payload": VALUE}, with the connected
    // fiscal printer: {"event": NAME, "payload": RESULT}, or {"event": NAME, "error": TEXT}.
    public class PosServer
    {
        public PosServer(FiscalMachine fm)
        {
            Fm = fm;
        }

        public FiscalMachine Fm { get; set; }

        public string HandleClientComm(string message)
        {
            string name = null;
            try
            {
                var request = JObject.Parse(message);
                name = (string)request["event"];
                if (name == "ping")
                    return Reply("pong", "payload", "pong");
                return Reply(name, "payload", Handle(name, request["payload"]));
            }
            catch (Exception ex)
            {
                Log.Information($"Error atendiendo el evento {name}: {ex.Message}");
                return Reply(name, "error", ex.Message);
            }
        }

        private JToken Handle(string name, JToken payload)
        {
            var fm = Fm ?? throw new InvalidOperationException("No hay impresora fiscal conectada");
            switch (name)
            {
                case "fiscal_info":
                    return new JObject { ["vat"] = fm.Fm_vat, ["serial"] = fm.Fm_serial, ["taxes"] = JArray.FromObject(fm.Fm_taxes) };
                case "print_invoice":
                    var items = payload?["items"]?.Select(item =>
                        ((string)item["description"], (decimal)item["price"], (decimal)item["count"], (int)item["tax"])).ToList();
                    if (items == null || items.Count == 0)
                        throw new InvalidOperationException("La factura no tiene items");
                    Log.Information($"Imprimiendo factura de {items.Count} items");
                    return new JObject { ["invoice"] = fm.PrintInvoice((string)payload["customer_name"], (string)payload["customer_vat"], items) };
                case "report_x":
                    fm.ReportX();
                    return "OK";
                case "report_z":
                    return new JObject { ["z"] = fm.ReportZ() };
                default:
                    throw new InvalidOperationException($"Evento desconocido: {name}");
            }
        }

        private static string Reply(string name, string key, JToken value)
        {
            return JsonConvert.SerializeObject(new JObject { ["event"] = name, [key] = value });
        }
    }
}
