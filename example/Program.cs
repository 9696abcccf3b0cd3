/*
 * Builds one window that shows a chart, a histogram, a spectrogram, a message grid, a trigger
 * control and a save/recall bar, each filled from data computed in place rather than from an
 * instrument. CreateWindow places the controls in a three-by-three table and builds one
 * PhysicsRequest that the trigger control and the save/recall bar share. The window's Shown
 * handler then starts one acquisition on that request and writes two runs of messages into the
 * grid. Main enables visual styles before any control exists and then runs the window until it
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Physics;
using Agilent.SA.ComponentCommon;
using Agilent.SA.Graph.DrawEngine;
using windowsTest;

namespace PhysicsTestControls.Example
{
    /// <summary>
    /// One window with one of each control, fed from small computed input.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This has to run before the first control is created, which is why it comes before
            // CreateWindow.
            Application.EnableVisualStyles();
            Application.Run(CreateWindow());
        }

        static Form CreateWindow()
        {
            Form form = new Form();
            form.Text = "PhysicsTestControls example";
            form.ClientSize = new Size(1200, 680);

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 3;
            table.RowCount = 3;
            // The columns are three equal thirds. The fixed 80-pixel third row is taken first, and
            // the 600 pixels left of the 680 are split 60/40, giving rows of 360 and 240 pixels.
            for (int i = 0; i < 3; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            }
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            form.Controls.Add(table);

            // Controls.Add takes the column first and the row second.
            table.Controls.Add(CreateChart(), 0, 0);
            table.Controls.Add(CreateHistogram(), 1, 0);
            table.Controls.Add(CreateSpectrogram(), 2, 0);
            frmErrorGridControl messages = new frmErrorGridControl();
            messages.Dock = DockStyle.Fill;
            table.Controls.Add(messages, 0, 1);

            // The trigger control and the save/recall bar both use this one request. Its settings
            // are held as strings, so 1.5e9 Hz is stored as the text "1.5e9".
            PhysicsRequest request = new PhysicsRequest();
            request.Parameters["CenterFrequency"] = "1.5e9";
            request.Parameters["Span"] = "1e9";

            TriggerUIComponent trigger = new TriggerUIComponent();
            // This call comes before the Shown handler calls Start, so whatever it attaches is
            // already in place when the trigger events are raised.
            trigger.ConnectEvents(request);
            table.Controls.Add(trigger, 1, 1);

            frmSaveRecall saveRecall = new frmSaveRecall();
            saveRecall.Request = request;
            saveRecall.InitializeDropDown("PhysicsTestControls.Example");
            saveRecall.fileComboBox.Text = "example.params";
            table.Controls.Add(saveRecall, 0, 2);
            // The spanning is set so the bar runs across all three columns of the fixed 80-pixel
            // bottom row.
            table.SetColumnSpan(saveRecall, 3);

            // The trigger sequence of one acquisition runs once the window is up, and the
            // messages are logged then: Mono's rich text box drops the colours of text added
            // before it is shown.
            form.Shown += delegate
            {
                // The handler calls Start and then logs the messages.
                request.Start();
                LogMessages(messages);
            };
            return form;
        }

        static Control CreateChart()
        {
            PhysicsDrawEngineCtl chart = new PhysicsDrawEngineCtl();
            chart.Dock = DockStyle.Fill;
            // The legend's rows are 13 pixels high; Mono's default 8.25 point sans font needs 14.
            chart.Font = new Font(chart.Font.FontFamily, 7.75F);
            // There are 201 points for x from 0 to 1 in steps of 0.005. The signal is a -80 floor
            // with a 60-high peak at x=0.3 and a 35-high peak at x=0.7, plus a ripple of ±3. At
            // i=60 (x=0.3) it comes to about -80+60+3·sin(18) ≈ -22.3.
            int points = 201;
            double[] signal = new double[points];
            double[] reference = new double[points];
            for (int i = 0; i < points; i++)
            {
                // The cast comes before the division, because integer division would give 0 at
                // every point but the last.
                double x = (double)i / (points - 1);
                signal[i] = -80 + 60 * Math.Exp(-Math.Pow((x - 0.3) / 0.03, 2)) + 35 * Math.Exp(-Math.Pow((x - 0.7) / 0.05, 2)) + 3 * Math.Sin(60 * x);
                // The reference swings between -70 and -50 over three full periods and dips lowest
                // at x = 1/6, 1/2 and 5/6.
                reference[i] = -60 + 10 * Math.Cos(6 * Math.PI * x);
            }
            // This makes two traces: index 0 is the signal and index 1 is the reference, and the
            // markers below refer to them by these numbers.
            chart.DataCount = 2;
            chart.CData[0].DataSet(signal, false, false, points, 0);
            chart.CData[1].DataSet(reference, false, false, points, 0);
            // 1000 to 2000 MHz is the range implied by the request's centre and span, 1.5e9 ±
            // 0.5e9 Hz. The chart is not bound to the request, so changing one leaves the other as
            // it is.
            chart.CScale.XAxisMin = 1000;
            chart.CScale.XAxisMax = 2000;
            chart.AnnXTitle = "Frequency (MHz)";
            chart.AnnYTitle = "Power (dBm)";
            chart.SetLegendText(new string[] { "Signal", "Reference" });
            chart.MkrsCount = 2;
            chart.CMarkers[0].Visible = true;
            chart.CMarkers[0].MoveTo(MkrMoveType.Peak);
            chart.CMarkers[1].Trace = 1;
            chart.CMarkers[1].Visible = true;
            chart.CMarkers[1].MoveTo(MkrMoveType.Min);
            return chart;
        }

        static Control CreateHistogram()
        {
            HistogramControl histogram = new HistogramControl();
            histogram.Dock = DockStyle.Fill;
            // The bins are laid out row by row by amplitude, so the bin at amplitude a and
            // frequency f is at a*64+f.
            int frequencyBins = 64;
            int amplitudeBins = 64;
            int[] bins = new int[frequencyBins * amplitudeBins];
            for (int a = 0; a < amplitudeBins; a++)
            {
                for (int f = 0; f < frequencyBins; f++)
                {
                    // Hits spread around a level that rises and falls across the band.
                    double level = 32 + 20 * Math.Sin(2 * Math.PI * f / frequencyBins);
                    // Each bin is 1000 at the level and 1000/e, truncated to 367, four rows away.
                    // Far rows truncate to 0.
                    bins[a * frequencyBins + f] = (int)(1000 * Math.Exp(-Math.Pow((a - level) / 4, 2)));
                }
            }
            histogram.Normalize = true;
            // The frequency range, 1e9 to 2e9 Hz, is the same range the chart shows.
            histogram.MinFreq = 1e9;
            histogram.MaxFreq = 2e9;
            histogram.PlotHistogram(bins, 0, frequencyBins, amplitudeBins);
            return histogram;
        }

        static Control CreateSpectrogram()
        {
            SpectrogramControl spectrogram = new SpectrogramControl();
            spectrogram.Dock = DockStyle.Fill;
            spectrogram.FrequencyBins = 128;
            // Only 40 of the 60 scan lines are filled below.
            spectrogram.ScanLines = 60;
            spectrogram.MinValue = -100;
            spectrogram.MaxValue = 0;
            double[] scan = new double[128];
            for (int row = 0; row < 40; row++)
            {
                // A tone that sweeps up the band, one step a scan.
                double center = 20 + 2 * row;
                for (int k = 0; k < scan.Length; k++)
                {
                    // A scan value is -5 at the centre and about -58.7 four bins away, so every
                    // value lies within the MinValue to MaxValue range of -100 to 0.
                    scan[k] = -90 + 85 * Math.Exp(-Math.Pow((k - center) / 4, 2));
                }
                spectrogram.AddScan(scan, 0, scan.Length);
            }
            return spectrogram;
        }

        static void LogMessages(frmErrorGridControl messages)
        {
            // Two runs are logged: the first with three messages of differing severity, the second
            // with two.
            messages.AddRegion("First run");
            messages.Append(new PhysicsInformation[] {
                new PhysicsInformation(InformationType.INFORMATION, "Acquisition started"),
                new PhysicsInformation(InformationType.WARNING, "Input level near overload"),
                new PhysicsInformation(InformationType.ERROR, "Trigger timed out") });
            messages.AddRegion("Second run");
            messages.Append(new PhysicsInformation[] {
                new PhysicsInformation(InformationType.INFORMATION, "Acquisition started"),
                new PhysicsInformation(InformationType.ERROR, "Calibration out of date") });
        }
    }
}
