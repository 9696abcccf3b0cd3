using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    /// <summary>
    /// Each test uses 4 bins and 10 rows, coloured from -100 (0) to 0 (255).
    /// </summary>
    public class SpectrogramTests : IDisposable
    {
        private SpectrogramControl m_Spectrogram = new SpectrogramControl();
        private Form m_Form;

        public SpectrogramTests()
        {
            m_Spectrogram.FrequencyBins = 4;
            m_Spectrogram.ScanLines = 10;
            m_Spectrogram.MinValue = -100;
            m_Spectrogram.MaxValue = 0;
            m_Form = Ui.Show(m_Spectrogram, 200, 150);
        }

        public void Dispose()
        {
            m_Form.Close();
            m_Form.Dispose();
        }

        private static byte[] Row(SpectrogramControl spectrogram, int row)
        {
            return Ui.Row(Ui.Field<Bitmap>(spectrogram, "m_SpectrogramBitmap"), row);
        }

        /// <summary>
        /// Adds scans whose first bin holds the scan's number, as -100 + 10 * n.
        /// </summary>
        private void AddScans(int first, int count)
        {
            for (int n = first; n < first + count; n++)
            {
                m_Spectrogram.AddScan(new double[] { -100 + 10 * n, -100, -100, -100 }, 0, 4);
            }
        }

        [Fact]
        public void ScansAreColouredFromMinValueToMaxValueIntoRows()
        {
            // Offset 1 gives -120, -100, -50 and 10. Values below and above the range are held at
            // 0 and 255, and -50 gives half of 255, truncated to 127.
            m_Spectrogram.FillInScan(3, new double[] { 0, -120, -100, -50, 10 }, 1, 4);
            Assert.Equal(new byte[] { 0, 0, 127, 255 }, Row(m_Spectrogram, 3));
            // A scan past the last row draws nothing.
            m_Spectrogram.FillInScan(10, new double[] { 0, 0, 0, 0 }, 0, 4);

            // Twelve scans into ten rows. Row 0 keeps scan 1, which gives 10 / 100 * 255 = 25.5,
            // truncated to 25.
            AddScans(1, 12);
            Assert.Equal(9u, m_Spectrogram.CurrentDrawLine);
            Assert.Equal(9u, m_Spectrogram.BottomOfScreen);
            Assert.Equal(25, Row(m_Spectrogram, 0)[0]);
            // The draw line holds at the last row, so the last scan overwrote it.
            Assert.Equal(255, Row(m_Spectrogram, 9)[0]);

            m_Spectrogram.Clear();
            Assert.Equal(0u, m_Spectrogram.CurrentDrawLine);
            Assert.Equal(0u, m_Spectrogram.BottomOfScreen);
            Assert.Equal(new byte[4], Row(m_Spectrogram, 0));
            Assert.Equal(new byte[4], Row(m_Spectrogram, 9));
        }

        [Fact]
        public void ScrollingAndShowLineExposeTheLinesNotInTheBitmap()
        {
            List<SpectrogramControl.SpectrogramScanExposeEventArgs> exposed = new List<SpectrogramControl.SpectrogramScanExposeEventArgs>();
            m_Spectrogram.ExposeScan += delegate(object sender, SpectrogramControl.SpectrogramScanExposeEventArgs args) { exposed.Add(args); };
            // Scans 0 to 4 fill rows 0 to 4.
            AddScans(0, 5);
            // Three rows scroll off, so row 0 now holds scan 3 (76) and the draw line moves up by
            // 3, from 5 to 2.
            m_Spectrogram.ScrollLines(3);
            Assert.Equal(3u, m_Spectrogram.TopOfScreen);
            Assert.Equal(2u, m_Spectrogram.CurrentDrawLine);
            Assert.Equal(5u, m_Spectrogram.BottomOfScreen);
            Assert.Equal(76, Row(m_Spectrogram, 0)[0]);

            m_Spectrogram.ShowLine(4);
            Assert.Empty(exposed);

            // Moving the top back to 1 shifts the rows down by two. Scans 1 and 2 are not in the
            // bitmap, so row 0 stays blank and one event asks for those two scans at screen
            // position 0.
            m_Spectrogram.ShowLine(1);
            Assert.Equal(1u, m_Spectrogram.TopOfScreen);
            Assert.Equal(3u, m_Spectrogram.BottomOfScreen);
            Assert.Equal(0, Row(m_Spectrogram, 0)[0]);
            Assert.Equal(76, Row(m_Spectrogram, 2)[0]);
            Assert.Equal(new uint[] { 1, 2, 0 }, new uint[] { exposed[0].ScanNumber, exposed[0].NumberOfScans, exposed[0].ScreenPosition });

            m_Spectrogram.ShowLine(8);
            Assert.Equal(6u, m_Spectrogram.TopOfScreen);
            Assert.Equal(8u, m_Spectrogram.BottomOfScreen);
            Assert.Equal(new uint[] { 3, 5, 5 }, new uint[] { exposed[1].ScanNumber, exposed[1].NumberOfScans, exposed[1].ScreenPosition });

            // More than a screen away: the whole bitmap is exposed again.
            m_Spectrogram.ShowLine(30);
            // All ten rows are cleared and asked for, starting at scan 20 in row 0.
            Assert.Equal(new uint[] { 20, 10, 0 }, new uint[] { exposed[2].ScanNumber, exposed[2].NumberOfScans, exposed[2].ScreenPosition });
            Assert.Equal(new byte[4], Row(m_Spectrogram, 0));

            // A new size drops the bitmap; a line below the screen is still exposed.
            m_Spectrogram.ScanLines = 20;
            m_Spectrogram.ShowLine(35);
            Assert.Equal(new uint[] { 30, 5, 15 }, new uint[] { exposed[3].ScanNumber, exposed[3].NumberOfScans, exposed[3].ScreenPosition });
        }

        [Fact]
        public void TheMarkerLineIsHeldToTheBottomOfTheScreen()
        {
            // Six scans, scrolled by 2, leave the top at 2 and the bottom of the screen at 4.
            AddScans(0, 6);
            m_Spectrogram.ScrollLines(2);
            m_Spectrogram.ShowMarker = true;
            m_Spectrogram.MarkerLine = 3;
            // The absolute line is the top plus the marker line: 2 + 3 = 5.
            Assert.Equal(5u, m_Spectrogram.MarkerLineAbsolute);
            m_Spectrogram.MarkerLine = 50;
            // A marker past the bottom is held to the bottom, 4.
            Assert.Equal(4u, m_Spectrogram.MarkerLine);
            m_Spectrogram.MarkerLineAbsolute = 4;
            Assert.Equal(2u, m_Spectrogram.MarkerLine);
            // Above the top the unsigned difference wraps and is held to the bottom.
            m_Spectrogram.MarkerLineAbsolute = 1;
            Assert.Equal(4u, m_Spectrogram.MarkerLine);
            m_Spectrogram.Refresh();
        }

        [Fact]
        public void CopyFromMakesAnIndependentCopy()
        {
            // Scans 3 to 6 fill rows 0 to 3; scrolling by 1 puts scan 4, which gives 40 / 100 *
            // 255 = 102, in row 0.
            AddScans(3, 4);
            m_Spectrogram.ScrollLines(1);
            m_Spectrogram.ShowMarker = true;
            m_Spectrogram.MarkerLine = 2;
            SpectrogramControl copy = new SpectrogramControl();
            copy.CopyFrom(m_Spectrogram);
            Assert.Equal(3u, copy.CurrentDrawLine);
            Assert.Equal(1u, copy.TopOfScreen);
            Assert.Equal(4u, copy.BottomOfScreen);
            Assert.True(copy.ShowMarker);
            Assert.Equal(2u, copy.MarkerLine);
            Assert.Equal(10u, copy.ScanLines);
            Assert.Equal(Row(m_Spectrogram, 0), Row(copy, 0));

            m_Spectrogram.Clear();
            // Clearing the source leaves 102 in the copy, so the two do not share a bitmap.
            Assert.Equal(102, Row(copy, 0)[0]);
        }

        [Fact]
        public void CopyAndCopyOnlySpectrogramPutAnImageOnTheClipboard()
        {
            ToolStripMenuItem copyOnly = Ui.Field<ToolStripMenuItem>(m_Spectrogram, "copyOnlySpectrogramToolStripMenuItem");
            Clipboard.SetText("before");
            copyOnly.PerformClick();
            // With no scans added, copy-only puts no image on the clipboard.
            Assert.False(Clipboard.ContainsImage());
            AddScans(0, 2);
            copyOnly.PerformClick();
            Assert.True(Clipboard.ContainsImage());

            Clipboard.SetText("before");
            Ui.Field<ToolStripMenuItem>(m_Spectrogram, "copyToolStripMenuItem").PerformClick();
            Assert.True(Clipboard.ContainsImage());
        }
    }
}
