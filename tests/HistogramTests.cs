using System;
using System.Drawing;
using System.Windows.Forms;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    /// <summary>
    /// Each test gets a new control in its own 300 by 200 form, which Dispose closes and frees.
    /// </summary>
    public class HistogramTests : IDisposable
    {
        private HistogramControl m_Histogram = new HistogramControl();
        private Form m_Form;

        public HistogramTests()
        {
            m_Form = Ui.Show(m_Histogram, 300, 200);
        }

        public void Dispose()
        {
            m_Form.Close();
            m_Form.Dispose();
        }

        /// <summary>
        /// Plots the counts as one row with one pixel per count, then reads back the private bitmap
        /// the control draws into.
        /// </summary>
        private Bitmap Plot(params int[] counts)
        {
            m_Histogram.PlotHistogram(counts, 0, counts.Length, 1);
            return Ui.Field<Bitmap>(m_Histogram, "m_Bitmap");
        }

        /// <summary>
        /// The brightest channel is used, so the measure does not depend on the hue of the colour
        /// map.
        /// </summary>
        private static int Brightness(Bitmap bitmap, int bin)
        {
            Color color = bitmap.GetPixel(bin, 0);
            return Math.Max(color.R, Math.Max(color.G, color.B));
        }

        [Fact]
        public void BinsAreColouredOnALogScaleClampedAtTheTop()
        {
            m_Histogram.MaxBinCount = 100;
            // With a top of 100 on a log scale, 10 gives 128 (half way) and 100 gives 255. 1000 is
            // held at 255, and a lone count gives 1 rather than 0.
            Assert.Equal(new byte[] { 0, 1, 128, 255, 255 }, Ui.Row(Plot(0, 1, 10, 100, 1000), 0));

            // Normalize takes the top from the largest count; the data is read from its offset.
            m_Histogram.Normalize = true;
            // Offset 1 and length 3 plot 1, 10 and 1000, so the top is 1000 and not 5000; 10 gives
            // a third of 255, which is 85.
            m_Histogram.PlotHistogram(new int[] { 5000, 1, 10, 1000 }, 1, 3, 1);
            Assert.Equal(new byte[] { 1, 85, 255 }, Ui.Row(Ui.Field<Bitmap>(m_Histogram, "m_Bitmap"), 0));
        }

        [Fact]
        public void FrequencyLabelsScaleAndAspectRatioFollowTheSettings()
        {
            // The labels show these values as 2.5e3 KHz and 3e3 MHz, in exponent format with six
            // decimals.
            m_Histogram.MinFreq = 2.5e6;
            m_Histogram.MaxFreq = 3e9;
            Label min = Ui.Field<Label>(m_Histogram, "MinFreqLabel");
            Label max = Ui.Field<Label>(m_Histogram, "MaxFreqLabel");
            Assert.Equal("2.500000e+003 KHz", min.Text);
            Assert.Equal("3.000000e+003 MHz", max.Text);

            m_Histogram.PlotHistogram(new int[64 * 64], 0, 64, 64);
            m_Histogram.Refresh();
            // The scale strip takes 20 pixels; the plot keeps its aspect at a whole scale of 2.
            Assert.Equal(30, min.Left);
            Assert.Equal(30 + 128, max.Right);
            m_Histogram.DisplayScale = false;
            m_Histogram.LockAspectRatio = false;
            m_Histogram.Refresh();
            Assert.Equal(10, min.Left);
            Assert.Equal(m_Histogram.Width, max.Right);
        }

        [Fact]
        public void AnEmptiedBinFadesOneStepAPlotAndClearFadingStartsAfresh()
        {
            m_Histogram.MaxBinCount = 100;
            m_Histogram.Fade = true;
            // After four plots of an empty bin, the colour left by the count of 100 must reach
            // zero, getting dimmer at each step.
            m_Histogram.SetFadingSteps(4);
            int[] brightness = new int[5];
            brightness[0] = Brightness(Plot(100, 0), 0);
            for (int i = 1; i < 5; i++)
            {
                brightness[i] = Brightness(Plot(0, 0), 0);
            }
            for (int i = 1; i < 4; i++)
            {
                Assert.True(brightness[i] < brightness[i - 1]);
            }
            Assert.Equal(0, brightness[4]);

            Plot(100, 0);
            // The brightness left by the last plot is dropped, so the next empty plot is black at
            // once.
            m_Histogram.ClearFading();
            Assert.Equal(0, Brightness(Plot(0, 0), 0));
        }

        [Fact]
        public void ACountNearTheNoiseTraceIsDrawnDimmer()
        {
            m_Histogram.MaxBinCount = 100;
            m_Histogram.Fade = true;
            m_Histogram.SetFadingSteps(4);
            // Offset 1 and length 3 give a trace of 95, 10 and 0. Bin 0 sits closest to its trace
            // and bin 2 furthest from it.
            m_Histogram.SetNoiseTrace(new int[] { 7, 95, 10, 0 }, 1, 3);
            m_Histogram.DeEmphasizeNoise = true;
            Bitmap plot = Plot(100, 100, 100);
            Assert.True(Brightness(plot, 0) < Brightness(plot, 1));
            Assert.True(Brightness(plot, 1) < Brightness(plot, 2));
        }

        [Fact]
        public void CopyAndCopyOnlyHistogramPutAnImageOnTheClipboard()
        {
            ToolStripMenuItem copyOnly = Ui.Field<ToolStripMenuItem>(m_Histogram, "copyOnlyHistogramToolStripMenuItem");
            // Text is put on the clipboard first, so an image left by an earlier test cannot
            // satisfy the checks.
            Clipboard.SetText("before");
            copyOnly.PerformClick();
            // With nothing plotted, copy-only puts no image on the clipboard.
            Assert.False(Clipboard.ContainsImage());
            Plot(1, 2, 3);
            copyOnly.PerformClick();
            Assert.True(Clipboard.ContainsImage());

            Clipboard.SetText("before");
            Ui.Field<ToolStripMenuItem>(m_Histogram, "copyToolStripMenuItem").PerformClick();
            Assert.True(Clipboard.ContainsImage());
        }
    }
}
