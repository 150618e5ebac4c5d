using System.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalveNex.Tests
{
    // The printer stand-in of stubs/hka-printer on a pseudo-terminal, and a port where nothing answers.
    public class StandIns : IDisposable
    {
        public const string PrinterPort = "/dev/ttyUSB90", SilentPort = "/dev/ttyUSB91";
        public readonly string Paper = Path.GetTempFileName();
        private readonly List<Process> socats = new List<Process>();

        public StandIns()
        {
            var printer = Path.Combine(Path.GetDirectoryName(typeof(StandIns).Assembly.Location), "../../../../../stubs/hka-printer/hka_printer.py");
            Start(PrinterPort, $"python3 {Path.GetFullPath(printer)} --paper {Paper}");
            Start(SilentPort, "cat > /dev/null");
        }

        private void Start(string port, string command)
        {
            File.Delete(port);
            var socat = new ProcessStartInfo("socat", $"pty,link={port},raw,echo=0 \"SYSTEM:exec 3<{port}; exec {command}\"") { UseShellExecute = false };
            socats.Add(Process.Start(socat));
            Ui.WaitFor(() => File.Exists(port));
        }

        public void Dispose()
        {
            socats.ForEach(socat => socat.Kill());
            File.Delete(PrinterPort);
            File.Delete(SilentPort);
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }

    static class Ui
    {
        // Runs the window's messages until the condition holds, as Application.Run would.
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
