/*
 * Runs a window that links a fiscal printer on a serial port to a websocket channel, keyed by a
 * per-user identifier kept in a file in the user's profile. Form1_Load loads or creates that
 * identifier, sends log output to the on-screen box, lists the COM ports and starts a background
 * websocket client. Each incoming message is passed to posServer, and its reply is sent back. The
 * Conectar button builds a printer and a FiscalMachine on a worker thread and, if the device is
 * recognised, hands it to posServer. Closing clears it again, so posServer.Fm is null whenever no
 * device is recognised.
 */
using Serilog;
using Serilog.Sinks.RichTextBoxForms;
using Serilog.Sinks.RichTextBoxForms.Themes;
using System;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using Websocket.Client;
using PoSFiscalMachine;


namespace RalveNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Loaded or created in Form1_Load before the websocket task starts, and used as the last
        /// segment of the websocket URL and as the text for the copy button.
        /// </summary>
        private string uniqueId;
        /// <summary>
        /// Replaced on each connect attempt and set to null on failure or disconnect, together with
        /// fm, so the pair always changes together.
        /// </summary>
        private Tfhka printer;
        private FiscalMachine? fm;
        private PosServer posServer;
        /// <summary>
        /// Selects the local websocket URL instead of the remote one, and is also passed to Tfhka
        /// and FiscalMachine.
        /// </summary>
        private bool IS_DEBUG = false;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepts only the 8-4-4-4-12 hexadecimal form, so any accepted value is exactly 36
        /// characters.
        /// </summary>
        static bool IsValidUUID(string uuid)
        {
            string pattern = @"^[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}$";
            return Regex.IsMatch(uuid, pattern);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // A file containing a valid identifier followed by a newline is 37 characters long,
            // fails the check below and is replaced with a new GUID.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "id_norvira.inf");
            if (File.Exists(path))
                uniqueId = File.ReadAllText(path);
            if (uniqueId == null || uniqueId.Length != 36 || !IsValidUUID(uniqueId))
            {
                uniqueId = System.Guid.NewGuid().ToString();
                File.WriteAllText(path, uniqueId);
            }

            loggerDialog.Font = new System.Drawing.Font("Consolas", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            loggerDialog.Name = "loggerDialog";

            // The sink holds up to 200 lines and flushes every 5 ms, so log calls from background
            // threads reach the box without touching the control directly.
            var richTextBoxSinkOptions = new RichTextBoxSinkOptions(
                ThemePresets.Light,
                bufferSize: 200,
                flushFrequencyInMs: 5,
                showTimestamp: true);
            var coloredRichTextBoxForms = new RichTextBoxSink(loggerDialog, richTextBoxSinkOptions);

            // Replaces the global logger, so every Serilog.Log call in this class, including those
            // from worker threads, ends up in loggerDialog.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Verbose()
                .WriteTo.Sink(coloredRichTextBoxForms, Serilog.Events.LogEventLevel.Verbose)
                .CreateLogger();

            Serilog.Log.Information("Init form...");
            Serilog.Log.Information("Your Unique ID is: " + uniqueId);
            turpialToken.Text = uniqueId;

            // Created with no device; posServer.Fm is filled in only after a successful connect.
            posServer = new PosServer(null);

            ActualizarPuertos();

            // Runs on a worker thread so the blocking wait further down does not freeze the form.
            Task.Run(() =>
            {
                var exitEvent = new ManualResetEvent(false);
                var url = new Uri("ws://localhost:8010/ws/" + uniqueId);
                if (!IS_DEBUG)
                    url = new Uri("wss://wsocket.fiscal-bridge.example:8010/ws/" + uniqueId);
                // The text "Ping NorviRa" inside this message is the same text the message handler
                // searches for to mark the link as connected.
                string ping_msg = "{ \"event\": \"ping\", \"payload\": \"Ping NorviRa\" }";
                using (var client = new WebsocketClient(url))
                {
                    // 300 seconds is longer than the 250-second ping interval below, so a ping is
                    // sent within each window.
                    client.ReconnectTimeout = TimeSpan.FromSeconds(300);
                    client.ReconnectionHappened.Subscribe(info =>
                    {
                        // Invoke moves the status update onto the UI thread, because the client
                        // raises its events on other threads.
                        Invoke((MethodInvoker)delegate
                        {
                            statusTurpialInput.Text = "Reconectando";
                            statusTurpialInput.BackColor = System.Drawing.Color.Yellow;
                            statusTurpialInput.ForeColor = System.Drawing.Color.Black;
                        });
                        Serilog.Log.Information($"Reconnection happened, type: {info.Type}");
                        client.Send(ping_msg);

                    });
                    client.DisconnectionHappened.Subscribe(info =>
                    {
                        Serilog.Log.Information($"Disconnection happened, type: {info.Type}");
                        Invoke((MethodInvoker)delegate
                        {
                            statusTurpialInput.Text = "Desconectado";
                            statusTurpialInput.BackColor = System.Drawing.Color.Red;
                            statusTurpialInput.ForeColor = System.Drawing.Color.White;
                        });
                    });
                    client.MessageReceived.Subscribe(msg =>
                    {
                        if (msg.ToString().IndexOf("Ping NorviRa") > 0)
                        {
                            Invoke((MethodInvoker)delegate
                            {
                                statusTurpialInput.Text = "Conectado";
                                statusTurpialInput.BackColor = System.Drawing.Color.Green;
                                statusTurpialInput.ForeColor = System.Drawing.Color.White;
                            });
                        }
                        // Every message, pings included, gets a reply built from the text by
                        // posServer.
                        client.Send(posServer.HandleClientComm(msg.ToString()));
                    });

                    // Sets the LostReconnectTimeout used by the client to 15 seconds.
                    client.LostReconnectTimeout = new TimeSpan(0, 0, 15);
                    client.Start();
                    var isAlive = true;

                    // The loop waits first and then sends, so the first ping from this loop comes
                    // 250 seconds after start; a failed send is logged and the loop carries on.
                    Task.Run(async () =>
                    {
                        while (isAlive)
                        {
                            await Task.Delay(250000);
                            try
                            {
                                client.Send(ping_msg);
                            }
                            catch (Exception ex)
                            {
                                Serilog.Log.Information(ex.ToString());
                            }
                        }
                    });
                    // Holds the task here so the using block, and with it the client and its
                    // subscriptions, stays alive; isAlive is cleared only after the wait returns.
                    exitEvent.WaitOne();
                    isAlive = false;
                }
            });
        }

        private void Timer_Tick(Object? source, ElapsedEventArgs e)
        {
            ActualizarPuertos();
        }

        /// <summary>
        /// Rebuilds the list from scratch each time; when no ports exist the combo box stays empty,
        /// so SelectedItem is null and connectCOM_Click does nothing.
        /// </summary>
        private void ActualizarPuertos()
        {
            comboBoxCOM.Items.Clear();
            Serilog.Log.Information("-------- Actualizando lista de puertos:");

            string[] puertosDisponibles = SerialPort.GetPortNames();

            // Controlar si no hay puertos disponibles
            if (puertosDisponibles.Length == 0)
            {
                Serilog.Log.Information("No se encontraron puertos COM disponibles.");
            }
            else
            {
                foreach (string puerto in puertosDisponibles)
                {
                    Serilog.Log.Information(puerto);
                }

                comboBoxCOM.Items.AddRange(puertosDisponibles);
                // Selects the first port, for example COM1 from {COM1, COM3}, so Conectar works
                // right away.
                comboBoxCOM.SelectedItem = comboBoxCOM.Items[0];
            }
            Serilog.Log.Information("-------- FINAL ACTUALIZACION DE PUERTOS");
        }

        private void reloadCOM_Click(object sender, EventArgs e)
        {
            ActualizarPuertos();
        }

        private void connectCOM_Click(object sender, EventArgs e)
        {
            var selectedItem = comboBoxCOM.SelectedItem;
            if (selectedItem != null)
            {
                var selectedCOM = selectedItem.ToString();
                // Disabled until the worker reports back, which blocks a second connect while one
                // is still running.
                connectCOM.Enabled = false;
                statusInput.Text = "Conectando...";
                statusInput.BackColor = System.Drawing.Color.Yellow;
                statusInput.ForeColor = System.Drawing.Color.White;
                Task.Run(() =>
                {
                    printer = new Tfhka(selectedCOM, IS_DEBUG);
                    if (printer.StatusPort)
                    {
                        Serilog.Log.Information("Conectado");
                        // The 2u argument is passed to FiscalMachine as it stands.
                        fm = new FiscalMachine(printer, IS_DEBUG, 2u);
                        // The device counts as recognised only if it reports a non-empty VAT id
                        // and at least three tax entries; otherwise the open port is closed and
                        // every reference is cleared.
                        if (fm.Fm_vat != null && fm.Fm_taxes != null && fm.Fm_vat != "" && fm.Fm_taxes.Count >= 3)
                        {
                            Serilog.Log.Information("VAT: " + fm.Fm_vat);
                            Serilog.Log.Information("Serial: " + fm.Fm_serial);
                            Invoke((MethodInvoker)delegate
                            {
                                closeCOM.Enabled = true;
                                serialInput.Text = fm.Fm_serial;
                                vatInput.Text = fm.Fm_vat;
                                statusInput.Text = "Conectado";
                                statusInput.BackColor = System.Drawing.Color.Green;
                                statusInput.ForeColor = System.Drawing.Color.White;
                                posServer.Fm = fm;
                            });
                        }
                        else
                        {
                            Serilog.Log.Information("No se reconoce el dispositivo.");
                            // The port opened successfully, so it is closed before the references
                            // are dropped.
                            printer.CloseFpctrl();
                            printer = null;
                            fm = null;
                            Invoke((MethodInvoker)delegate
                            {
                                connectCOM.Enabled = true;
                                closeCOM.Enabled = false;
                                statusInput.Text = "Error conectando";
                                statusInput.BackColor = System.Drawing.Color.Red;
                                statusInput.ForeColor = System.Drawing.Color.White;
                                posServer.Fm = null;
                            });
                        }
                    }
                    else
                    {
                        Serilog.Log.Information("No se pudo conectar");
                        Invoke((MethodInvoker)delegate
                        {
                            connectCOM.Enabled = true;
                            closeCOM.Enabled = false;
                            statusInput.Text = "Error conectando";
                            statusInput.BackColor = System.Drawing.Color.Red;
                            statusInput.ForeColor = System.Drawing.Color.White;
                            posServer.Fm = null;
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Resets the controls and status box to their start-up state, so Conectar can be used
        /// again.
        /// </summary>
        private void closeCOM_Click(object sender, EventArgs e)
        {
            printer.CloseFpctrl();
            printer = null;
            fm = null;
            connectCOM.Enabled = true;
            closeCOM.Enabled = false;
            statusInput.BackColor = System.Drawing.Color.DarkOliveGreen;
            statusInput.ForeColor = System.Drawing.Color.White;
            statusInput.Text = "Esperando Conexion...";
            // After this, posServer has no device to use for messages that arrive later.
            posServer.Fm = null;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void copyTurpialToken_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(uniqueId);
        }

        /// <summary>
        /// Does nothing while no recognised device is connected.
        /// </summary>
        private void copySerial_Click(object sender, EventArgs e)
        {
            if (fm != null)
            {
                Clipboard.SetText(fm.Fm_serial);
            }
        }

        private void exitBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Windows Forms for .NET 6 and later has this property; for net48 it is kept here, where this form, not an MDI container, has no minimized children to place.
        private bool MdiChildrenMinimizedAnchorBottom { get; set; } = true;
    }
}
