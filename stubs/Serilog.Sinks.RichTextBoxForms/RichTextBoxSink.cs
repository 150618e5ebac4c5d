// Stand-in for the Serilog.Sinks.RichTextBoxForms package, which NuGet does not serve here: only the
// members RalveNex uses. Events are queued from any thread and written, every flushFrequencyInMs, as
// lines of the RichTextBox on the control's own thread, coloured by level, keeping at most bufferSize lines.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.RichTextBoxForms.Themes;

namespace Serilog.Sinks.RichTextBoxForms
{
    public class RichTextBoxSinkOptions
    {
        public RichTextBoxSinkOptions(Theme theme, int bufferSize, int flushFrequencyInMs, bool showTimestamp)
        {
            Theme = theme;
            BufferSize = bufferSize;
            FlushFrequencyInMs = flushFrequencyInMs;
            ShowTimestamp = showTimestamp;
        }

        public Theme Theme { get; }
        public int BufferSize { get; }
        public int FlushFrequencyInMs { get; }
        public bool ShowTimestamp { get; }
    }

    public class RichTextBoxSink : ILogEventSink
    {
        private readonly RichTextBox richTextBox;
        private readonly RichTextBoxSinkOptions options;
        private readonly ConcurrentQueue<LogEvent> pending = new ConcurrentQueue<LogEvent>();
        private readonly System.Threading.Timer flushTimer;

        public RichTextBoxSink(RichTextBox richTextBox, RichTextBoxSinkOptions options)
        {
            this.richTextBox = richTextBox;
            this.options = options;
            flushTimer = new System.Threading.Timer(_ => Flush(), null, options.FlushFrequencyInMs, options.FlushFrequencyInMs);
        }

        public void Emit(LogEvent logEvent)
        {
            pending.Enqueue(logEvent);
        }

        private void Flush()
        {
            if (richTextBox.IsDisposed)
                flushTimer.Dispose();
            else if (!pending.IsEmpty && richTextBox.IsHandleCreated)
            {
                try
                {
                    richTextBox.BeginInvoke((MethodInvoker)WritePending);
                }
                catch (InvalidOperationException)
                {
                    // the control went away between the check and the call
                }
            }
        }

        private void WritePending()
        {
            while (pending.TryDequeue(out var logEvent))
            {
                var line = logEvent.RenderMessage();
                if (logEvent.Exception != null)
                    line += " " + logEvent.Exception.Message;
                if (options.ShowTimestamp)
                    line = $"[{logEvent.Timestamp:HH:mm:ss}] " + line;
                richTextBox.Select(richTextBox.TextLength, 0);
                richTextBox.SelectionColor = options.Theme.Colors[logEvent.Level];
                richTextBox.SelectedText = line + "\n";
            }
            var excess = richTextBox.Lines.Length - 1 - options.BufferSize;
            if (excess > 0)
            {
                richTextBox.Select(0, richTextBox.GetFirstCharIndexFromLine(excess));
                richTextBox.SelectedText = "";
            }
            richTextBox.Select(richTextBox.TextLength, 0);
            richTextBox.ScrollToCaret();
        }
    }
}

namespace Serilog.Sinks.RichTextBoxForms.Themes
{
    public class Theme
    {
        public Theme(IDictionary<LogEventLevel, Color> colors)
        {
            Colors = colors;
        }

        public IDictionary<LogEventLevel, Color> Colors { get; }
    }

    public static class ThemePresets
    {
        public static Theme Light { get; } = new Theme(new Dictionary<LogEventLevel, Color>
        {
            [LogEventLevel.Verbose] = Color.Gray,
            [LogEventLevel.Debug] = Color.DimGray,
            [LogEventLevel.Information] = Color.Black,
            [LogEventLevel.Warning] = Color.DarkOrange,
            [LogEventLevel.Error] = Color.Red,
            [LogEventLevel.Fatal] = Color.DarkRed,
        });
    }
}
