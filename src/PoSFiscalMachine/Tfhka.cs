using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using Serilog;

namespace PoSFiscalMachine
{
    // The serial link to a fiscal printer of The Factory HKA. A command goes out as STX, its ASCII
    // bytes, ETX and LRC (the XOR of the command's bytes and ETX); the printer answers ACK when it
    // takes it, NAK when it refuses it, or, to a status query, STX data ETX LRC, acknowledged with ACK.
    public class Tfhka
    {
        private const byte STX = 0x02, ETX = 0x03, ACK = 0x06;

        private readonly SerialPort port;
        private readonly bool debug;

        public Tfhka(string portName, bool debug)
        {
            this.debug = debug;
            port = new SerialPort(portName, 9600, Parity.Even, 8, StopBits.One) { ReadTimeout = 3000, WriteTimeout = 3000 };
            try
            {
                port.Open();
            }
            catch (Exception ex)
            {
                Log.Information($"No se pudo abrir el puerto {portName}: {ex.Message}");
            }
        }

        public bool StatusPort => port.IsOpen;

        public void CloseFpctrl()
        {
            port.Close();
        }

        // Sends a command; true when the printer takes it.
        public bool SendCmd(string cmd)
        {
            return Exchange(cmd) == "";
        }

        // Sends a status query; the data the printer answers, or null.
        public string QueryCmd(string cmd)
        {
            var answer = Exchange(cmd);
            return answer == "" ? null : answer;
        }

        // "" for ACK, the data of a status answer, or null when refused or unanswered.
        private string Exchange(string cmd)
        {
            if (!port.IsOpen)
                return null;
            var body = Encoding.ASCII.GetBytes(cmd + (char)ETX);
            var frame = new List<byte> { STX };
            frame.AddRange(body);
            frame.Add(Lrc(body));
            try
            {
                port.DiscardInBuffer();
                port.Write(frame.ToArray(), 0, frame.Count);
                int first = port.ReadByte();
                if (debug)
                    Log.Debug($"HKA >> {cmd} << 0x{first:X2}");
                if (first == ACK)
                    return "";
                if (first != STX)
                    return null;
                var data = new List<byte>();
                int b;
                while ((b = port.ReadByte()) != ETX)
                {
                    if (b < 0)
                        return null;
                    data.Add((byte)b);
                }
                data.Add(ETX);
                if (port.ReadByte() != Lrc(data))
                    return null;
                port.Write(new[] { ACK }, 0, 1);
                var text = Encoding.ASCII.GetString(data.ToArray(), 0, data.Count - 1);
                if (debug)
                    Log.Debug($"HKA << {text.Replace('\n', '|')}");
                return text;
            }
            catch (Exception ex) when (ex is TimeoutException || ex is IOException)
            {
                Log.Information($"La impresora no responde al comando {cmd}: {ex.Message}");
                return null;
            }
        }

        private static byte Lrc(IEnumerable<byte> bytes)
        {
            byte lrc = 0;
            foreach (var b in bytes)
                lrc ^= b;
            return lrc;
        }
    }
}
