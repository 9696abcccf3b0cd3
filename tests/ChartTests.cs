/*
 * Drives a PhysicsDrawEngineCtl hosted on a form through its inner DrawEngine control, and checks
 * what reaches the engine from the chart's properties, dialogs, menus, legend and clones. Each
 * test gets a new chart from the constructor, with two traces, an X axis range of 100 to 200 and
 * three visible markers, and Dispose closes its form afterward. Mouse and key input goes to the
 * engine's handler methods by name through Ui. Controls are fetched by their field names, so
 * renaming such a field breaks these tests. Pixel positions are found by searching the engine's
 * own conversions, not computed from margins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.ComponentCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utility.Graph.DrawEngine;
using Xunit;

namespace PhysicsTestControls.Tests
{
    public class ChartTests : IDisposable
    {
        private PhysicsDrawEngineCtl m_Chart;
        private Form m_Form;
        /// <summary>
        /// Eleven points, so with the axis at 100 to 200, point i sits at X = 100 + i·100/10
        /// (XAtIndex). The largest value, 9, is at index 5 (X 150) and the smallest, -2, is at
        /// index 8. The local peaks that the marker searches can stop on are at indices 1, 3, 5, 7
        /// and 9.
        /// </summary>
        private double[] m_Trace = new double[] { 0, 4, 1, 6, 2, 9, 3, 5, -2, 7, 0 };

        public ChartTests()
        {
            m_Chart = new PhysicsDrawEngineCtl();
            m_Chart.DataCount = 2;
            m_Chart.CData[0].DataSet(m_Trace, false, false, m_Trace.Length, 0);
            // Trace 1 lies inside trace 0's range, so the Y auto range over both traces is still
            // -2 to 9.
            m_Chart.CData[1].DataSet(new double[] { 1, 2, 3 }, false, false, 3, 0);
            // With XStyle Auto, these setters run ApplyAuto, which copies the axis range into
            // XDataMin and XDataMax; the tests expect the engine's X data range to be 100 to 200.
            m_Chart.CScale.XAxisMin = 100;
            m_Chart.CScale.XAxisMax = 200;
            m_Chart.MkrsCount = 3;
            for (int i = 0; i < 3; i++)
            {
                m_Chart.CMarkers[i].Visible = true;
                // Every marker starts at index 4 (value 2, between the peaks at 3 and 5), so a
                // test that moves one marker can check that the others stay put.
                m_Chart.CMarkers[i].Index = 4;
            }
            m_Form = Ui.Show(m_Chart, 500, 320);
        }

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it after, so every test starts
        /// from the constructor's chart and leaves no form open.
        /// </summary>
        public void Dispose()
        {
            m_Form.Close();
            m_Form.Dispose();
        }

        private DrawEngineCtl Engine
        {
            get { return m_Chart.DrawEngine; }
        }

        private ToolStripMenuItem Item(string name)
        {
            return Ui.Field<ToolStripMenuItem>(m_Chart, name);
        }

        /// <summary>
        /// One move between press and release: the box ends at the release point, and the tests
        /// compare the scale with the conversions at exactly these two corners.
        /// </summary>
        private void Drag(Point from, Point to)
        {
            Ui.Mouse(Engine, "OnMouseDown", MouseButtons.Left, from.X, from.Y);
            Ui.Mouse(Engine, "OnMouseMove", MouseButtons.Left, to.X, to.Y);
            Ui.Mouse(Engine, "OnMouseUp", MouseButtons.Left, to.X, to.Y);
        }

        [Fact]
        public void TracesAndSettingsReachTheInnerChartWhichPaintsThem()
        {
            // Y is fixed to -10 to 10 first, so the row of value 9 does not depend on auto
            // scaling. The asserts check that the settings reached the engine's scale and grid and
            // that the trace comes back unchanged.
            m_Chart.SclYStyle = PhysicsDrawEngineCtl.PhysicsYAxisType.Fixed;
            m_Chart.SclYMin = -10;
            m_Chart.SclYMax = 10;
            m_Chart.GridBackColor = Color.Navy;
            m_Chart.GridVisible = false;
            Assert.Equal(-10, Engine.CScale.YMin);
            Assert.Equal(Color.Navy, Engine.CGrid.BackColor);
            Assert.Equal(m_Trace, m_Chart.CData[0].DataAsSet);

            // Renders the engine alone; PixAtX and PixAtY find the column of X 150 (point 5) and
            // the row of value 9 by searching the engine's conversions.
            Bitmap image = new Bitmap(Engine.Width, Engine.Height);
            Engine.DrawToBitmap(image, new Rectangle(0, 0, Engine.Width, Engine.Height));
            // The sixth point of trace 0 (value 9) lies on the trace's line, in its colour.
            int x = PixAtX(150);
            int y = PixAtY(9);
            Assert.Equal(Engine.CDraw.Color[0].ToArgb(), image.GetPixel(x, y).ToArgb());
            // Fifteen rows lower the pixel is expected to show the grid's back colour, since grid
            // lines are turned off and none can cover it.
            Assert.Equal(Color.Navy.ToArgb(), image.GetPixel(x, y + 15).ToArgb());
        }

        [Fact]
        public void ZoomHidesMarkersAndADragSetsTheScaleToTheBox()
        {
            // Marker 1 is hidden before zoom, so the test can see that leaving zoom restores each
            // marker's own earlier visibility instead of showing all of them.
            m_Chart.CMarkers[1].Visible = false;
            ToolStripButton zoom = Ui.Field<ToolStripButton>(m_Chart, "ZoomButton");
            zoom.PerformClick();
            Assert.False(Engine.CMarkers[0].Visible);
            Assert.False(Engine.CMarkers[2].Visible);

            Rectangle grid = new Rectangle(100, 50, 120, 80);
            // The expected values are read before the drag, because the drag changes the scale and
            // with it what XAtPix and YAtPix return.
            double xStart = Engine.CScale.CConvert.XAtPix(grid.Left);
            double xEnd = Engine.CScale.CConvert.XAtPix(grid.Right);
            double yTop = Engine.CScale.CConvert.YAtPix(grid.Top);
            double yBottom = Engine.CScale.CConvert.YAtPix(grid.Bottom);
            // Dragged from the bottom right to the top left: the edges are put in order.
            Drag(new Point(grid.Right, grid.Bottom), new Point(grid.Left, grid.Top));
            Assert.False(Engine.CDraw.BoxVisible);
            Assert.Equal(xStart, Engine.CScale.XDataMin);
            Assert.Equal(xEnd, Engine.CScale.XDataMax);
            // The bottom edge gives the smaller Y, since YAtPix falls as the row grows, so it
            // becomes YMin. Both axes end Fixed, so a later ApplyAuto cannot overwrite the zoomed
            // range.
            Assert.Equal(yBottom, Engine.CScale.YMin);
            Assert.Equal(yTop, Engine.CScale.YMax);
            Assert.Equal(Scale.XAxisType.Fixed, Engine.CScale.XStyle);
            Assert.Equal(Scale.YAxisType.Fixed, Engine.CScale.YStyle);

            zoom.PerformClick();
            Assert.True(Engine.CMarkers[0].Visible);
            Assert.False(Engine.CMarkers[1].Visible);
            Assert.True(Engine.CMarkers[2].Visible);
        }

        [Fact]
        public void ADragUnderThreePixelsOrWithZoomOffLeavesTheScale()
        {
            // XDataMin is 100 here, copied from the axis range by X Auto.
            double min = Engine.CScale.XDataMin;
            double max = Engine.CScale.YMax;
            // Zoom is still off, so even a 100-pixel drag shows no box.
            Drag(new Point(100, 50), new Point(200, 150));
            Assert.False(Engine.CDraw.BoxVisible);

            Ui.Field<ToolStripButton>(m_Chart, "ZoomButton").PerformClick();
            // Two pixels each way is under the three-pixel threshold, so the scale and XStyle stay
            // as they were.
            Drag(new Point(100, 50), new Point(102, 52));
            Assert.Equal(min, Engine.CScale.XDataMin);
            Assert.Equal(max, Engine.CScale.YMax);
            Assert.Equal(Scale.XAxisType.Auto, Engine.CScale.XStyle);
        }

        [Fact]
        public void TheAxisDialogEditsTheRangeAndResetRestoresIt()
        {
            // This 0 to 10 range is what Reset must bring back.
            Engine.CScale.YStyle = Scale.YAxisType.Fixed;
            Engine.CScale.YMin = 0;
            Engine.CScale.YMax = 10;
            // The asserts expect the click on the Y top text to open the dialog and to return only
            // after the callback has closed it; worked proves the callback ran.
            Point yTop = Center(Engine.CAnnotation, Annotation.TextType.Y_Top);
            bool worked = false;
            Ui.WhenIdle(delegate(Form form)
            {
                frmPhysicsDrawEngineAxis dialog = (frmPhysicsDrawEngineAxis)form;
                TextBox max = Ui.Field<TextBox>(dialog, "MaxValueTextBox");
                TextBox min = Ui.Field<TextBox>(dialog, "MinValueTextBox");
                Assert.Equal("10.00e0", max.Text);
                max.Text = "20";
                // Each edit reaches the engine's scale at once, without a confirm button. Min 4
                // and max 20 give a center of (4 + 20) / 2 = 12.
                Assert.Equal(20, Engine.CScale.YMax);
                min.Text = "4";
                Assert.Equal(4, Engine.CScale.YMin);
                Assert.Equal("12.00e0", Ui.Field<TextBox>(dialog, "CenterValueTextBox").Text);
                // Center keeps the span, span keeps the center.
                Ui.Field<TextBox>(dialog, "CenterValueTextBox").Text = "30";
                // Center 30 with span 16 gives 22 to 38; then span 4 around center 30 gives 28 to
                // 32.
                Assert.Equal(22, Engine.CScale.YMin);
                Assert.Equal(38, Engine.CScale.YMax);
                Ui.Field<TextBox>(dialog, "SpanValueTextBox").Text = "4";
                Assert.Equal(28, Engine.CScale.YMin);
                Assert.Equal(32, Engine.CScale.YMax);
                // An inverted range and text that does not parse are not sent.
                min.Text = "50";
                min.Text = "-";
                Assert.Equal(28, Engine.CScale.YMin);
                Assert.Equal(32, Engine.CScale.YMax);
                // Reset returns to the range the dialog opened with, 0 to 10, not to the last one
                // typed.
                Ui.Field<Button>(dialog, "ResetButton").PerformClick();
                Assert.Equal(0, Engine.CScale.YMin);
                Assert.Equal(10, Engine.CScale.YMax);
                worked = true;
                dialog.Close();
            });
            Ui.Mouse(Engine, "OnMouseDown", MouseButtons.Left, yTop.X, yTop.Y);
            Assert.True(worked);
        }

        [Fact]
        public void TheXAxisTextOpensTheDialogOnTheXRange()
        {
            Point xRight = Center(Engine.CAnnotation, Annotation.TextType.X_Right);
            string title = null;
            Ui.WhenIdle(delegate(Form form)
            {
                frmPhysicsDrawEngineAxis dialog = (frmPhysicsDrawEngineAxis)form;
                title = dialog.Text;
                Ui.Field<TextBox>(dialog, "MaxValueTextBox").Text = "150";
                dialog.Close();
            });
            // The title is set after the callback is registered but before the click, and the
            // dialog is expected to use it as its caption.
            m_Chart.AnnXTitle = "Frequency";
            Ui.Mouse(Engine, "OnMouseDown", MouseButtons.Left, xRight.X, xRight.Y);
            Assert.Equal("Frequency", title);
            // Only the max was edited, so XDataMin stays 100; the style becomes XSCALE, which has
            // the same value as Fixed.
            Assert.Equal(100, Engine.CScale.XDataMin);
            Assert.Equal(150, Engine.CScale.XDataMax);
            Assert.Equal(Scale.XAxisType.XSCALE, Engine.CScale.XStyle);
        }

        /// <summary>
        /// Scans row by row, left to right, for the first pixel whose annotation text is the wanted
        /// one (the text's top-left corner), and returns a point two pixels inside it so that a
        /// click lands on the text. Throws if the text is not found in the 600 by 400 area.
        /// </summary>
        private static Point Center(Annotation annotation, Annotation.TextType type)
        {
            for (int y = 0; y < 400; y++)
            {
                for (int x = 0; x < 600; x++)
                {
                    if (annotation.TextAtPoint(new Point(x, y)) == type)
                    {
                        return new Point(x + 2, y + 2);
                    }
                }
            }
            throw new InvalidOperationException(type + " is not shown");
        }

        [Fact]
        public void AutoScaleSetsXAutoAndScalesYOnceToTheTraces()
        {
            // Zoom and a drag first make both axes Fixed on a smaller range, so the menu item must
            // undo both.
            Ui.Field<ToolStripButton>(m_Chart, "ZoomButton").PerformClick();
            Drag(new Point(100, 50), new Point(200, 150));
            Item("AutoScaleMenuItem").PerformClick();
            Assert.Equal(100, Engine.CScale.XDataMin);
            Assert.Equal(200, Engine.CScale.XDataMax);
            // Y spans both traces: -2 and 9 come from trace 0, and trace 1's values 1 to 3 lie
            // inside.
            Assert.Equal(-2, Engine.CScale.YMin);
            Assert.Equal(9, Engine.CScale.YMax);
            // Once: new data no longer moves Y.
            m_Chart.CData[0].DataSet(new double[] { 50, 60 }, false, false, 2, 0);
            // AutoOnce turns into Fixed after its one scan in ApplyAuto, so replacing trace 0 with
            // 50 and 60 leaves YMax at 9.
            Assert.Equal(9, Engine.CScale.YMax);
        }

        [Fact]
        public void CopyPutsAnImageOfTheWholeControlOnTheClipboard()
        {
            // Mono's clipboard tells that it holds an image but does not hand it back.
            Clipboard.SetText("before");
            Item("CopyMenuItem").PerformClick();
            Assert.True(Clipboard.ContainsImage());
        }

        [Fact]
        public void OpenInNewWindowShowsAnIndependentClone()
        {
            Item("openNewWindowMenuItem").PerformClick();
            Ui.Pump();
            Form window = null;
            foreach (Form form in Application.OpenForms)
            {
                // The clone is recognised as the only control of a form other than the test's own.
                if (form != m_Form && form.Controls.Count == 1 && form.Controls[0] is PhysicsDrawEngineCtl)
                {
                    window = form;
                }
            }
            Assert.NotNull(window);
            PhysicsDrawEngineCtl clone = (PhysicsDrawEngineCtl)window.Controls[0];
            Assert.NotSame(m_Chart, clone);
            Assert.Equal(m_Trace, clone.CData[0].DataAsSet);
            // Changing the clone's trace must leave the original's untouched, so the two do not
            // share trace data.
            clone.CData[0].DataSet(new double[] { 1, 1 }, false, false, 2, 0);
            Assert.Equal(m_Trace, m_Chart.CData[0].DataAsSet);
            window.Close();
        }

        [Fact]
        public void ActiveMarkerListsVisibleMarkersAndSelectsTheActiveOne()
        {
            // Marker 3 is new, hidden by Marker's field default and at index 0, so it is made
            // visible; it is put on trace 1 for the colour check.
            m_Chart.MkrsCount = 4;
            m_Chart.CMarkers[3].Visible = true;
            m_Chart.CMarkers[0].Visible = false;
            m_Chart.CMarkers[2].Shape = MkrShapeType.Box;
            m_Chart.CMarkers[3].Trace = 1;
            m_Chart.CMarkers.Active = 1;
            // The right click opens the context menu, which fills the Active Marker list; the menu
            // is closed again before the asserts.
            Ui.Mouse(Engine, "OnMouseDown", MouseButtons.Right, 150, 100);
            ToolStripItemCollection items = Item("activeMarkerToolStripMenuItem").DropDownItems;
            Ui.Field<ContextMenuStrip>(m_Chart, "DrawEngineContextMenuStrip").Close();

            // Marker 0 is hidden; an Auto shape is named from the marker's index.
            Assert.Equal(3, items.Count);
            Assert.Equal("Box", items[0].Text);
            Assert.Equal("Box", items[1].Text);
            Assert.Equal("Plus", items[2].Text);
            // An item takes the colour of its marker's trace: marker 3 is on trace 1.
            Assert.Equal(m_Chart.CDraw.Color[1], items[2].ForeColor);
            // The item of the active marker 1 is the first one, not the second.
            Assert.True(items[0].Selected);
            Assert.False(items[1].Selected);

            // List position 2 maps back to marker 3, because the hidden marker 0 is skipped.
            items[2].PerformClick();
            Assert.Equal(3, Engine.CMarkers.Active);
        }

        [Fact]
        public void MarkerPositionItemsAndArrowKeysMoveTheActiveMarker()
        {
            Engine.CMarkers.Active = 2;
            Markers.Marker marker = Engine.CMarkers[2];
            // Marker 2 walks trace 0: Peak goes to 5 (value 9) and Min to 8 (-2). Left goes to the
            // nearest local peak, 7 (5 > 3 and 5 ≥ -2), and Left again to 5. Right then returns to
            // 7.
            Item("peakToolStripMenuItem").PerformClick();
            Assert.Equal(5, marker.Index);
            Item("minimumToolStripMenuItem").PerformClick();
            Assert.Equal(8, marker.Index);
            Item("nextPeakLeftToolStripMenuItem").PerformClick();
            Assert.Equal(7, marker.Index);
            Item("nextPeakLeftToolStripMenuItem").PerformClick();
            Assert.Equal(5, marker.Index);
            Item("nextPeakRightToolStripMenuItem").PerformClick();
            Assert.Equal(7, marker.Index);

            // From 7, index 8 is no peak and 9 is (7 > -2, 7 ≥ 0). From 9 the search starts at 10,
            // which is not below Length − 1, so nothing is checked.
            Ui.Raise(Engine, "OnKeyDown", new KeyEventArgs(Keys.Right));
            Assert.Equal(9, marker.Index);
            // No peak further right: the marker stays.
            Ui.Raise(Engine, "OnKeyDown", new KeyEventArgs(Keys.Right));
            Assert.Equal(9, marker.Index);
            Ui.Raise(Engine, "OnKeyDown", new KeyEventArgs(Keys.Left));
            Assert.Equal(7, marker.Index);
            // Only the active marker moves; marker 0 keeps its start index 4.
            Assert.Equal(4, Engine.CMarkers[0].Index);
        }

        [Fact]
        public void LegendTextModesAndDrag()
        {
            Panel legend = Ui.Field<Panel>(m_Chart, "legend");
            string[] labels = new string[] { "Signal", "Reference" };
            m_Chart.SetLegendText(labels);
            Ui.Pump();
            // Auto hid the legend at load; the labels bring back its column.
            Assert.True(Engine.Width < m_Chart.Width * 9 / 10);
            // Changing the caller's array afterward must not change the labels that GetLegendText
            // returns.
            labels[0] = "changed";
            Assert.Equal(new string[] { "Signal", "Reference" }, m_Chart.GetLegendText());
            // Label 1 is drawn in trace 1's colour.
            Assert.Equal(m_Chart.CDraw.Color[1], legend.Controls[1].ForeColor);

            m_Chart.SetLegendText(null);
            Assert.Null(m_Chart.GetLegendText());

            // Show turns Auto off. Hide then unchecks Show, gives the width back to the engine and
            // sets the mode to Hide.
            Item("ShowLegend").PerformClick();
            Ui.Pump();
            Assert.True(legend.Visible);
            Assert.False(Item("AutoShowLegend").Checked);
            Item("HideLegend").PerformClick();
            Ui.Pump();
            Assert.False(legend.Visible);
            Assert.False(Item("ShowLegend").Checked);
            Assert.True(Engine.Width > m_Chart.Width * 9 / 10);
            Assert.Equal(PhysicsDrawEngineCtl.LegendDisplayType.Hide, m_Chart.LegendDisplayMode);
            // In Hide mode, new labels do not bring the legend back.
            m_Chart.SetLegendText(labels);
            Assert.False(legend.Visible);
            // Auto shows the legend once labels were set.
            m_Chart.LegendDisplayMode = PhysicsDrawEngineCtl.LegendDisplayType.Auto;
            Assert.True(legend.Visible);

            Point start = legend.Location;
            // Pressing at (10, 5) and moving to (14, 8) moves the legend by (4, 3). The move after
            // the release does not move it although it still reports the left button, so the drag
            // ends on mouse up.
            Ui.Mouse(legend, "OnMouseDown", MouseButtons.Left, 10, 5);
            Ui.Mouse(legend, "OnMouseMove", MouseButtons.Left, 14, 8);
            Ui.Mouse(legend, "OnMouseUp", MouseButtons.Left, 14, 8);
            Ui.Mouse(legend, "OnMouseMove", MouseButtons.Left, 30, 30);
            Assert.Equal(new Point(start.X + 4, start.Y + 3), legend.Location);
        }

        [Fact]
        public void CloneCopiesSettingsTracesScaleMarkersAndLegend()
        {
            // The legend, fixed Y range, title, ticks and active marker are changed before
            // cloning; the asserts also check that the constructor's traces, X range and marker
            // count carry over.
            m_Chart.SetLegendText(new string[] { "Signal", "Reference" });
            m_Chart.SclYStyle = PhysicsDrawEngineCtl.PhysicsYAxisType.Fixed;
            m_Chart.SclYMin = -5;
            m_Chart.SclYMax = 12;
            m_Chart.AnnYTitle = "Power";
            m_Chart.GridXTicks = 4;
            m_Chart.CMarkers.Active = 2;

            PhysicsDrawEngineCtl clone = (PhysicsDrawEngineCtl)m_Chart.Clone();
            Assert.Equal(2, clone.DataCount);
            Assert.Equal(m_Trace, clone.CData[0].DataAsSet);
            Assert.Equal(new double[] { 1, 2, 3 }, clone.CData[1].DataAsSet);
            Assert.Equal(-5, clone.CScale.YMin);
            Assert.Equal(12, clone.SclYMax);
            Assert.Equal(100, clone.CScale.XDataMin);
            Assert.Equal("Power", clone.AnnYTitle);
            Assert.Equal(4, clone.GridXTicks);
            Assert.Equal(3, clone.MkrsCount);
            Assert.Equal(2, clone.CMarkers.Active);
            Assert.Equal(new string[] { "Signal", "Reference" }, clone.GetLegendText());
        }

        /// <summary>
        /// Steps from column 0 to the first one whose X is at or past value; XAtPix grows with the
        /// column because XDataMax is above XDataMin here.
        /// </summary>
        private int PixAtX(double value)
        {
            int pix = 0;
            while (Engine.CScale.CConvert.XAtPix(pix) < value)
            {
                pix++;
            }
            return pix;
        }

        /// <summary>
        /// The same for rows, but YAtPix falls as the row grows, so it stops at the first row whose
        /// Y is at or below value.
        /// </summary>
        private int PixAtY(double value)
        {
            int pix = 0;
            while (Engine.CScale.CConvert.YAtPix(pix) > value)
            {
                pix++;
            }
            return pix;
        }
    }
}
