/*
 * Wraps an inner chart control in a user control that adds a toolbar, a draggable legend panel,
 * box zooming and a right-click menu for scale and marker actions. The constructor places the
 * inner chart in the lower-right cell of a two-row table and routes its mouse and key events to
 * the handlers here, which read and change the chart's scale, draw, marker and annotation objects.
 * Most public properties pass straight through to the inner chart. Besides the child controls, the
 * state kept here is the legend labels and display mode, the saved marker visibility for zoom mode
 * and the legend drag anchor. SetLegendMode decides legend visibility and moves the chart between
 * table columns, and Clone builds a new control from this one's settings, trace data and legend
 * text.
 */
using Agilent.SA.ComponentCommon;
using Agilent.SA.Utility.Graph.DrawEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine
{
    public partial class PhysicsDrawEngineCtl : UserControl, ICloneable
    {
        /// <summary>
        /// One saved visibility flag per marker. It is filled when zoom mode turns on and read when
        /// zoom mode turns off, so the markers hidden for zooming can be shown again. It is indexed
        /// by marker number and has 200 entries.
        /// </summary>
        private BitArray m_VisibleMarkers;
        /// <summary>
        /// The control's own copy of the labels last passed to SetLegendText, so later changes to
        /// the caller's array do not reach it. Whether it is null decides if Auto mode shows the
        /// legend.
        /// </summary>
        private string[] m_LegendLabels;
        /// <summary>
        /// Point where the left button went down on the legend or one of its labels, in that
        /// control's own coordinates. Each drag step moves the legend by the pointer's distance
        /// from this point.
        /// </summary>
        private Point m_StartLoc;
        /// <summary>
        /// The inner chart that does the drawing. Nearly every property, menu action and mouse
        /// handler here works through it.
        /// </summary>
        private DrawEngineCtl m_DrawEngine;
        /// <summary>
        /// Starts at Auto, which matches the Auto item that the designer code checks in the Legend
        /// drop-down.
        /// </summary>
        private LegendDisplayType m_LegendDisplay =LegendDisplayType.Auto;

        /// <summary>
        /// Creates the inner chart, then builds the designer controls, then puts the chart into row
        /// 1, column 1 of the table, under the 24-pixel toolbar row and right of the legend column.
        /// Docking makes it fill that cell.
        /// </summary>
        public PhysicsDrawEngineCtl()
        {
            m_DrawEngine = new DrawEngineCtl();
            InitializeComponent();
            this.m_DrawEngine.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Controls.Add(this.m_DrawEngine, 1, 1);
            m_VisibleMarkers = new BitArray(200);

            // The chart's mouse and key events come to the handlers here, so their sender is the
            // inner chart, which they cast to DrawEngineCtl.
            this.m_DrawEngine.MouseDown += new MouseEventHandler(trcData_MouseDown);
            this.m_DrawEngine.MouseUp += new MouseEventHandler(trcData_MouseUp);
            this.m_DrawEngine.MouseMove += new MouseEventHandler(trcData_MouseMove);
            this.m_DrawEngine.KeyDown += new KeyEventHandler(trcData_KeyDown);
        }

        /// <summary>
        /// Setting a new value stores it and applies it at once through SetLegendMode. Setting the
        /// current value does nothing. This setter does not change the check marks in the Legend
        /// drop-down.
        /// </summary>
        public LegendDisplayType LegendDisplayMode
        {
            get { return m_LegendDisplay; }
            set
            {
                if (m_LegendDisplay != value)
                {
                    m_LegendDisplay = value;
                    SetLegendMode(value);
                }
            }        
        }

        /// <summary>
        /// Gives callers the inner chart itself, for settings that have no pass-through property
        /// here. The attribute keeps the designer from writing this property into generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DrawEngineCtl DrawEngine
        {
            get { return m_DrawEngine; }
        }

        /// <summary>
        /// Handlers are added to and removed from the inner chart's event directly, so this control
        /// keeps no handler list of its own.
        /// </summary>
        public event DrawAfterMarkerEventHandler DrawAfterMarker
        {
            add
            {
                this.m_DrawEngine.DrawAfterMarker += value;
            }
            remove
            {
                this.m_DrawEngine.DrawAfterMarker -= value;
            }
        }

        /// <summary>
        /// This property and every one down to TraceAbove reads and writes the inner chart's
        /// property of the same name and keeps no state here. Clone copies most of them one by one,
        /// so a new pass-through property needs its own line there to carry into Open in New
        /// Window.
        /// </summary>
        public bool AnnIsLinesTopAuto
        {
            get { return this.m_DrawEngine.AnnIsLinesTopAuto; }
            set { this.m_DrawEngine.AnnIsLinesTopAuto = value; }
        }
        public System.Drawing.Color AnnXColor
        {
            get { return this.m_DrawEngine.AnnXColor; }
            set { this.m_DrawEngine.AnnXColor = value; }
        }
        public PhysicsNumberType AnnXNumberType
        {
            get { return this.m_DrawEngine.AnnXNumberType; }
            set { this.m_DrawEngine.AnnXNumberType = value; }
        }
        public string AnnXTitle
        {
            get { return this.m_DrawEngine.AnnXTitle; }
            set { this.m_DrawEngine.AnnXTitle = value; }
        }
        public bool AnnXVisible
        {
            get { return this.m_DrawEngine.AnnXVisible; }
            set { this.m_DrawEngine.AnnXVisible = value; }
        }
        public bool AnnXYIsForeColor
        {
            get { return this.m_DrawEngine.AnnXYIsForeColor; }
            set { this.m_DrawEngine.AnnXYIsForeColor = value; }
        }
        public System.Drawing.Color AnnYColor
        {
            get { return this.m_DrawEngine.AnnYColor; }
            set { this.m_DrawEngine.AnnYColor = value; }
        }
        public PhysicsNumberType AnnYNumberType
        {
            get { return this.m_DrawEngine.AnnYNumberType; }
            set { this.m_DrawEngine.AnnYNumberType = value; }
        }
        public string AnnYTitle
        {
            get { return this.m_DrawEngine.AnnYTitle; }
            set { this.m_DrawEngine.AnnYTitle = value; }
        }
        public bool AnnYVisible
        {
            get { return this.m_DrawEngine.AnnYVisible; }
            set { this.m_DrawEngine.AnnYVisible = value; }
        }
        public PhysicsBorderType BorderStyle
        {
            get { return this.m_DrawEngine.BorderStyle; }
            set { this.m_DrawEngine.BorderStyle = value; }
        }
        /// <summary>
        /// The five C-prefixed properties return the inner chart's CData, CDraw, CMap, CMarkers and
        /// CScale objects. They are read-only here, and changes made through the returned objects
        /// act on the live chart.
        /// </summary>
        public Data CData
        {
            get { return m_DrawEngine.CData; }
        }
        public Draw CDraw
        {
            get { return m_DrawEngine.CDraw; }
        }
        public Map CMap
        {
            get { return m_DrawEngine.CMap; }
        }
        public Markers CMarkers
        {
            get { return m_DrawEngine.CMarkers; }
        }
        public Scale CScale
        {
            get { return m_DrawEngine.CScale; }
        }
        public DrawEngineCtl CtlBelow
        {
            get { return this.m_DrawEngine.CtlBelow; }
            set { this.m_DrawEngine.CtlBelow = value; }
        }
        public string[] DataAsStrings
        {
            get { return this.m_DrawEngine.DataAsStrings; }
            set { this.m_DrawEngine.DataAsStrings = value; }
        }
        /// <summary>
        /// Clone sets this before its trace loop, which indexes CData on the clone up to this
        /// count.
        /// </summary>
        public int DataCount
        {
            get { return this.m_DrawEngine.DataCount; }
            set { this.m_DrawEngine.DataCount = value; }
        }
        public IDataScan DataScan
        {
            get { return this.m_DrawEngine.DataScan; }
            set { this.m_DrawEngine.DataScan = value; }
        }
        public string DataXUnit
        {
            get { return this.m_DrawEngine.DataXUnit; }
            set { this.m_DrawEngine.DataXUnit = value; }
        }
        public string DataYUnit
        {
            get { return this.m_DrawEngine.DataYUnit; }
            set { this.m_DrawEngine.DataYUnit = value; }
        }
        public int DebugMask
        {
            get { return this.m_DrawEngine.DebugMask; }
            set { this.m_DrawEngine.DebugMask = value; }
        }
        public string DebugName
        {
            get { return this.m_DrawEngine.DebugName; }
            set { this.m_DrawEngine.DebugName = value; }
        }
        public System.Drawing.Color DrawAltColor
        {
            get { return this.m_DrawEngine.DrawAltColor; }
            set { this.m_DrawEngine.DrawAltColor = value; }
        }
        public PhysicsBarDrawType DrawBarType
        {
            get { return this.m_DrawEngine.DrawBarType; }
            set { this.m_DrawEngine.DrawBarType = value; }
        }
        public System.Drawing.Color DrawColor
        {
            get { return this.m_DrawEngine.DrawColor; }
            set { this.m_DrawEngine.DrawColor = value; }
        }
        public PhysicsGraphDrawType DrawGraphType
        {
            get { return this.m_DrawEngine.DrawGraphType; }
            set { this.m_DrawEngine.DrawGraphType = value; }
        }
        public PhysicsDrawLimitType DrawLimit
        {
            get { return this.m_DrawEngine.DrawLimit; }
            set { this.m_DrawEngine.DrawLimit = value; }
        }
        public float DrawLineWidth
        {
            get { return this.m_DrawEngine.DrawLineWidth; }
            set { this.m_DrawEngine.DrawLineWidth = value; }
        }
        public PhysicsPointDrawType DrawPointType
        {
            get { return this.m_DrawEngine.DrawPointType; }
            set { this.m_DrawEngine.DrawPointType = value; }
        }
        public int DrawShapeSize
        {
            get { return this.m_DrawEngine.DrawShapeSize; }
            set { this.m_DrawEngine.DrawShapeSize = value; }
        }
        public PhysicsShapeDrawType DrawShapeType
        {
            get { return this.m_DrawEngine.DrawShapeType; }
            set { this.m_DrawEngine.DrawShapeType = value; }
        }
        public System.Drawing.Color DrawSymColor
        {
            get { return this.m_DrawEngine.DrawSymColor; }
            set { this.m_DrawEngine.DrawSymColor = value; }
        }
        public PhysicsStateType DrawSymPilotShape
        {
            get { return this.m_DrawEngine.DrawSymPilotShape; }
            set { this.m_DrawEngine.DrawSymPilotShape = value; }
        }
        public float DrawSymPilotSize
        {
            get { return this.m_DrawEngine.DrawSymPilotSize; }
            set { this.m_DrawEngine.DrawSymPilotSize = value; }
        }
        public PhysicsStateType DrawSymStateShape
        {
            get { return this.m_DrawEngine.DrawSymStateShape; }
            set { this.m_DrawEngine.DrawSymStateShape = value; }
        }
        public float DrawSymStateSize
        {
            get { return this.m_DrawEngine.DrawSymStateSize; }
            set { this.m_DrawEngine.DrawSymStateSize = value; }
        }
        public PhysicsSymbolDrawType DrawSymType
        {
            get { return this.m_DrawEngine.DrawSymType; }
            set { this.m_DrawEngine.DrawSymType = value; }
        }
        public System.Drawing.Color GridBackColor
        {
            get { return this.m_DrawEngine.GridBackColor; }
            set { this.m_DrawEngine.GridBackColor = value; }
        }
        public System.Drawing.Color GridBorderColor
        {
            get { return this.m_DrawEngine.GridBorderColor; }
            set { this.m_DrawEngine.GridBorderColor = value; }
        }
        public float GridBorderLineWidth
        {
            get { return this.m_DrawEngine.GridBorderLineWidth; }
            set { this.m_DrawEngine.GridBorderLineWidth = value; }
        }
        public PhysicsBorderType GridBorderStyle
        {
            get { return this.m_DrawEngine.GridBorderStyle; }
            set { this.m_DrawEngine.GridBorderStyle = value; }
        }
        public System.Drawing.Color GridColor
        {
            get { return this.m_DrawEngine.GridColor; }
            set { this.m_DrawEngine.GridColor = value; }
        }
        public float GridLineWidth
        {
            get { return this.m_DrawEngine.GridLineWidth; }
            set { this.m_DrawEngine.GridLineWidth = value; }
        }
        public string[] GridText
        {
            get { return this.m_DrawEngine.GridText; }
            set { this.m_DrawEngine.GridText = value; }
        }
        public bool GridVisible
        {
            get { return this.m_DrawEngine.GridVisible; }
            set { this.m_DrawEngine.GridVisible = value; }
        }
        public PhysicsGridDrawType GridXLineType
        {
            get { return this.m_DrawEngine.GridXLineType; }
            set { this.m_DrawEngine.GridXLineType = value; }
        }
        public double GridXMaxDecades
        {
            get { return this.m_DrawEngine.GridXMaxDecades; }
            set { this.m_DrawEngine.GridXMaxDecades = value; }
        }
        public short GridXTicks
        {
            get { return this.m_DrawEngine.GridXTicks; }
            set { this.m_DrawEngine.GridXTicks = value; }
        }
        public PhysicsGridDrawType GridYLineType
        {
            get { return this.m_DrawEngine.GridYLineType; }
            set { this.m_DrawEngine.GridYLineType = value; }
        }
        public short GridYTicks
        {
            get { return this.m_DrawEngine.GridYTicks; }
            set { this.m_DrawEngine.GridYTicks = value; }
        }
        public bool IsChanged
        {
            get { return this.m_DrawEngine.IsChanged; }
            set { this.m_DrawEngine.IsChanged = value; }
        }
        public bool IsKeyTranslateEnable
        {
            get { return this.m_DrawEngine.IsKeyTranslateEnable; }
            set { this.m_DrawEngine.IsKeyTranslateEnable = value; }
        }
        /// <summary>
        /// The zoom handler turns this off while it changes several scale values, restores it
        /// afterward and then calls RefreshIfChanged once.
        /// </summary>
        public bool IsRefreshOnChanged
        {
            get { return this.m_DrawEngine.IsRefreshOnChanged; }
            set { this.m_DrawEngine.IsRefreshOnChanged = value; }
        }
        public System.Drawing.Color MkrColor
        {
            get { return this.m_DrawEngine.MkrColor; }
            set { this.m_DrawEngine.MkrColor = value; }
        }
        public bool MkrIsOnDataPoint
        {
            get { return this.m_DrawEngine.MkrIsOnDataPoint; }
            set { this.m_DrawEngine.MkrIsOnDataPoint = value; }
        }
        public int MkrsCount
        {
            get { return this.m_DrawEngine.MkrsCount; }
            set { this.m_DrawEngine.MkrsCount = value; }
        }
        public PhysicsMkrShapeType MkrShape
        {
            get { return this.m_DrawEngine.MkrShape; }
            set { this.m_DrawEngine.MkrShape= value; }
        }
        public bool MkrsIsAnnotVisible
        {
            get { return this.m_DrawEngine.MkrsIsAnnotVisible; }
            set { this.m_DrawEngine.MkrsIsAnnotVisible = value; }
        }
        public bool MkrsIsCustom
        {
            get { return this.m_DrawEngine.MkrsIsCustom; }
            set { this.m_DrawEngine.MkrsIsCustom = value; }
        }
        public bool MkrsIsKeyEnable
        {
            get { return this.m_DrawEngine.MkrsIsKeyEnable; }
            set { this.m_DrawEngine.MkrsIsKeyEnable = value; }
        }
        public bool MkrsIsMouseEnable
        {
            get { return this.m_DrawEngine.MkrsIsMouseEnable; }
            set { this.m_DrawEngine.MkrsIsMouseEnable = value; }
        }
        public float MkrsLineWidth
        {
            get { return this.m_DrawEngine.MkrsLineWidth; }
            set { this.m_DrawEngine.MkrsLineWidth = value; }
        }
        public bool MkrVisible
        {
            get { return this.m_DrawEngine.MkrVisible; }
            set { this.m_DrawEngine.MkrVisible = value; }
        }
        public PhysicsXCoordType SclXCoordinate
        {
            get { return this.m_DrawEngine.SclXCoordinate; }
            set { this.m_DrawEngine.SclXCoordinate = value; }
        }
        public double SclXDataMax
        {
            get { return this.m_DrawEngine.SclXDataMax; }
            set { this.m_DrawEngine.SclXDataMax = value; }
        }
        public double SclXDataMin
        {
            get { return this.m_DrawEngine.SclXDataMin; }
            set { this.m_DrawEngine.SclXDataMin = value; }
        }
        public PhysicsXAxisType SclXStyle
        {
            get { return this.m_DrawEngine.SclXStyle; }
            set { this.m_DrawEngine.SclXStyle = value; }
        }
        public PhysicsYCoordType SclYCoordinate
        {
            get { return this.m_DrawEngine.SclYCoordinate; }
            set { this.m_DrawEngine.SclYCoordinate = value; }
        }
        public double SclYMax
        {
            get { return this.m_DrawEngine.SclYMax; }
            set { this.m_DrawEngine.SclYMax = value; }
        }
        public double SclYMin
        {
            get { return this.m_DrawEngine.SclYMin; }
            set { this.m_DrawEngine.SclYMin = value; }
        }
        public PhysicsYAxisType SclYStyle
        {
            get { return this.m_DrawEngine.SclYStyle; }
            set { this.m_DrawEngine.SclYStyle = value; }
        }
        public ITraceAbove TraceAbove
        {
            get { return this.m_DrawEngine.TraceAbove; }
            set { this.m_DrawEngine.TraceAbove = value; }
        }

        /// <summary>
        /// Choices for the legend. Auto shows it only after a non-null label set has been stored.
        /// Show and Hide force it on or off. The Auto, Show and Hide items of the Legend drop-down
        /// map one to one onto these.
        /// </summary>
        public enum LegendDisplayType
        {
            Auto,
            Show,
            Hide
        }

        /// <summary>
        /// The enums from here on are the value types of the pass-through properties above.
        /// </summary>
        public enum PhysicsBarDrawType
        {
            Lines,
            Levels,
            Gaps
        }
        public enum PhysicsBorderType
        {
            FixedSingle,
            Fixed3D
        }
        public enum PhysicsDrawLimitType
        {
            LimitPerimeter,
            LimitGrid,
            ClipGrid
        }
        public enum PhysicsGraphDrawType
        {
            Auto,
            Points,
            Lines,
            Bars,
            MinMax,
            Steps,
            Rosenfell
        }
        /// <summary>
        /// Line and Dot share the value 2, so once set they cannot be told apart. Tick and TickBoth
        /// follow at 3 and 4, None is 0, and no member has the value 1.
        /// </summary>
        public enum PhysicsGridDrawType
        {
            None,
            Line = 2,
            Dot = Line,
            Tick,
            TickBoth
        }
        public enum PhysicsMkrShapeType
        {
            Auto,
            None,
            Diamond,
            Box,
            Cross,
            Plus,
            UpTriangle,
            DownTriangle,
            RightTriangle,
            LeftTriangle,
            UpHome,
            DownHome,
            Splat,
            NormalFill,
            Normal,
            Fixed
        }
        public enum PhysicsNumberType
        {
            Metric,
            HMS,
            Number
        }
        public enum PhysicsPointDrawType
        {
            Line,
            Symbol,
            Both
        }
        public enum PhysicsShapeDrawType
        {
            Auto,
            None,
            Diamond,
            Box,
            Cross,
            Plus,
            UpTriangle,
            DownTriangle,
            RightTriangle,
            LeftTriangle,
            UpHome,
            DownHome,
            Splat,
        }
        /// <summary>
        /// The explicit values give None 0, Cross 1 and Circle 2, which is the same as default
        /// numbering.
        /// </summary>
        public enum PhysicsStateType
        {
            None = 0,
            Cross,
            Circle = 2
        }
        public enum PhysicsSymbolDrawType
        {
            None,
            Dots,
            Bars,
            Circles,
            Diamonds,
            FillCircles
        }
        public enum PhysicsXAxisType
        {
            Fixed,
            Auto,
            AutoDelta
        }
        public enum PhysicsXCoordType
        {
            Linear,
            Log
        }
        public enum PhysicsYAxisType
        {
            Fixed,
            Auto,
            Full,
            AutoUp,
            AutoOnce
        }

        public enum PhysicsYCoordType
        {
            Real,
            Imaginary,
            Magnitude,
            LogMagnitude,
            dB,
            dBm,
            Phase,
            UnwrapPhase,
            Vector,
            Nichol,
            Polar,
            ImagVsReal,
            IEyeDiagram,
            QEyeDiagram,
            TrellisDiagram,
            GroupDelay,
            dBAuto,
        }

        /// <summary>
        /// The Right and Left arrow keys step the active marker in that direction, and other keys
        /// are ignored here. CMarkers is indexed by its own Active value, so that value must name
        /// an existing marker.
        /// </summary>
        private void trcData_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right)
            {
                m_DrawEngine.CMarkers[m_DrawEngine.CMarkers.Active].MoveTo(MkrMoveType.Right);
            }
            else if (e.KeyCode == Keys.Left)
            {
                m_DrawEngine.CMarkers[m_DrawEngine.CMarkers.Active].MoveTo(MkrMoveType.Left);
            }
        }

        /// <summary>
        /// The left button starts a zoom box and opens axis dialogs. The right button rebuilds the
        /// Active Marker submenu and shows the context menu.
        /// </summary>
        private void trcData_MouseDown(object sender, MouseEventArgs e)
        {
            DrawEngineCtl ctl = (DrawEngineCtl)sender;
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // A left press inside the grid while Zoom is checked starts a zero-size
                    // selection box at the press point. MouseMove then drags its far corner, and
                    // MouseUp applies it.
                    if (ZoomButton.Checked && ctl.CGrid.IsInGrid(new Point(e.X, e.Y)))
                    {
                        ctl.CDraw.BoxClear();
                        ctl.CDraw.BoxRectangle = Rectangle.FromLTRB(e.X, e.Y, e.X, e.Y);
                        ctl.CDraw.BoxVisible = true;
                    }
                    // The hit test runs whether or not a box was started, so a press on an end
                    // label of an axis opens the dialog for that axis.
                    Annotation.TextType txt = ctl.CAnnotation.TextAtPoint(new Point(e.X, e.Y));
                    if ((txt == Annotation.TextType.Y_Top) || (txt == Annotation.TextType.Y_Bottom))
                    {
                        // The dialog opens at the click point, computed as the chart's top-left
                        // corner in screen coordinates plus the click's offset within the chart.
                        // For a chart at screen (300, 200) clicked at (40, 10), it opens at (340,
                        // 210). ShowDialog blocks until the dialog closes, and the form is
                        // disposed straight after, because forms shown modally are not disposed on
                        // close.
                        frmPhysicsDrawEngineAxis dlgAxis = new frmPhysicsDrawEngineAxis(ctl, frmPhysicsDrawEngineAxis.AxisType.yAxis);
                        Point dlgLocation = ctl.PointToScreen(Point.Empty);
                        dlgLocation.Offset(e.Location);
                        dlgAxis.Text = ctl.CAnnotation.YTitle;
                        dlgAxis.Location = dlgLocation;
                        dlgAxis.StartPosition = FormStartPosition.Manual;
                        dlgAxis.ShowDialog();
                        dlgAxis.Dispose();
                    }
                    else if ((txt == Annotation.TextType.X_Left) || (txt == Annotation.TextType.X_Right))
                    {
                        // This is the same as the y-axis branch, but it uses the x-axis dialog and
                        // takes the x title as the dialog caption.
                        frmPhysicsDrawEngineAxis dlgAxis = new frmPhysicsDrawEngineAxis(ctl, frmPhysicsDrawEngineAxis.AxisType.xAxis);
                        Point dlgLocation = ctl.PointToScreen(Point.Empty);
                        dlgLocation.Offset(e.Location);
                        dlgAxis.Text = ctl.CAnnotation.XTitle;
                        dlgAxis.Location = dlgLocation;
                        dlgAxis.StartPosition = FormStartPosition.Manual;
                        dlgAxis.ShowDialog();
                        dlgAxis.Dispose();
                    }
                    break;
                case MouseButtons.Right:

                    // The Active Marker submenu is rebuilt on every right click from the current
                    // markers. The first rebuild replaces the designer's single Marker 1 item, and
                    // after that the list follows which markers are visible at the time of the
                    // click.
                    activeMarkerToolStripMenuItem.DropDownItems.Clear();
                    // j counts the items added. Hidden markers are skipped, so menu positions can
                    // differ from marker numbers. The item's Tag carries the marker number i,
                    // which ActiveMarkerSelect reads back.
                    int j = 0;
                    for (int i = 0; i < ctl.CMarkers.Count; i++)
                    {
                        if (ctl.CMarkers[i].Visible)
                        {
                            MkrShapeType shape = ctl.CMarkers[i].Shape;
                            if (shape == MkrShapeType.Auto)
                            {
                                // A marker with Auto shape is labelled with a shape worked out
                                // from its number. (i % 14) + 2 gives 2 for marker 0 and 15 for
                                // marker 13, then wraps back to 2 for marker 14.
                                shape = (MkrShapeType)((i % 14) + 2);
                            }
                            activeMarkerToolStripMenuItem.DropDownItems.Add(shape.ToString());
                            // Each item is drawn in the colour of its marker's trace on black. The
                            // item for the active marker is selected so it stands out when the
                            // menu opens.
                            activeMarkerToolStripMenuItem.DropDownItems[j].ForeColor = ctl.CDraw.Color[ctl.CMarkers[i].Trace];
                            activeMarkerToolStripMenuItem.DropDownItems[j].BackColor = System.Drawing.Color.Black;
                            activeMarkerToolStripMenuItem.DropDownItems[j].Tag = i;
                            activeMarkerToolStripMenuItem.DropDownItems[j].Click += new EventHandler(ActiveMarkerSelect);
                            if (i == ctl.CMarkers.Active)
                            {
                                activeMarkerToolStripMenuItem.DropDownItems[j].Select();
                            }
                            j++;
                        }
                    }
                    // The menu opens at the click point, given in the chart's coordinates.
                    DrawEngineContextMenuStrip.Show(ctl, new System.Drawing.Point(e.X, e.Y));
                    break;
            }
        }

        /// <summary>
        /// Acts only while the left button is held and Zoom is checked. The cursor becomes a cross
        /// over annotation text and the default cursor elsewhere. During a box drag the first
        /// corner stays fixed and the opposite corner follows the pointer. Dragging up or left
        /// gives a negative width or height, and MouseUp allows for that.
        /// </summary>
        private void trcData_MouseMove(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (ZoomButton.Checked)
                    {
                        DrawEngineCtl ctl = (DrawEngineCtl)sender;
                        Annotation.TextType txt = ctl.CAnnotation.TextAtPoint(new Point(e.X, e.Y));
                        Cursor.Current = (txt == Annotation.TextType.None) ? Cursors.Default : Cursors.Cross;

                        if (ctl.CDraw.BoxVisible)
                        {
                            Rectangle RectRegn = ctl.CDraw.BoxRectangle;
                            ctl.CDraw.BoxRectangle = Rectangle.FromLTRB(RectRegn.X, RectRegn.Y, e.X, e.Y);
                        }
                    }
                    break;
                case MouseButtons.Right:
                    break;
            }
        }

        /// <summary>
        /// Ends a zoom drag. The box is hidden in every case. The scale changes only if the box
        /// spans at least 3 pixels in width or in height, so a plain click does not zoom.
        /// </summary>
        private void trcData_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (ZoomButton.Checked)
                    {
                        DrawEngineCtl ctl = (DrawEngineCtl)sender;
                        if (ctl.CDraw.BoxVisible)
                        {
                            Rectangle RectRegn = ctl.CDraw.BoxRectangle;
                            ctl.CDraw.BoxVisible = false;
                            if ((Math.Abs(RectRegn.Width) >= 3) || (Math.Abs(RectRegn.Height) >= 3))
                            {
                                // Min and Max of the box edges put the corners in order whatever
                                // the drag direction. The upper screen edge sets YMax and the
                                // lower edge sets YMin. For a drag from (200, 150) to (100, 50),
                                // the x range runs from pixel 100 to pixel 200, row 50 gives YMax
                                // and row 150 gives YMin.
                                double xStart = ctl.CScale.CConvert.XAtPix(Math.Min(RectRegn.Left, RectRegn.Right));
                                double xEnd = ctl.CScale.CConvert.XAtPix(Math.Max(RectRegn.Left, RectRegn.Right));
                                double yTop = ctl.CScale.CConvert.YAtPix(Math.Min(RectRegn.Top, RectRegn.Bottom));
                                double yBottom = ctl.CScale.CConvert.YAtPix(Math.Max(RectRegn.Top, RectRegn.Bottom));
                                // Refresh-on-change is switched off while the two styles and four
                                // limits are set. The caller's setting is then put back, and
                                // RefreshIfChanged redraws once. Both styles become Fixed so that
                                // the chart holds the chosen range.
                                bool oldIsRefresh = ctl.IsRefreshOnChanged;
                                ctl.IsRefreshOnChanged = false;
                                ctl.CScale.XStyle = Agilent.SA.Utility.Graph.DrawEngine.Scale.XAxisType.Fixed;
                                ctl.CScale.XDataMin = xStart;
                                ctl.CScale.XDataMax = xEnd;
                                ctl.CScale.YStyle = Agilent.SA.Utility.Graph.DrawEngine.Scale.YAxisType.Fixed;
                                ctl.CScale.YMin = yBottom;
                                ctl.CScale.YMax = yTop;
                                ctl.IsRefreshOnChanged = oldIsRefresh;
                                ctl.RefreshIfChanged();
                            }
                        }
                    }
                    break;
                case MouseButtons.Right:
                    break;
            }
        }

        /// <summary>
        /// Undoes a zoom by setting the x axis style to Auto and the y axis style to AutoOnce on
        /// the inner chart's scale. It sets no limits itself.
        /// </summary>
        private void AutoScaleMenuItem_Click(object sender, EventArgs e)
        {
            this.m_DrawEngine.CScale.XStyle = Agilent.SA.Utility.Graph.DrawEngine.Scale.XAxisType.Auto;
            this.m_DrawEngine.CScale.YStyle = Agilent.SA.Utility.Graph.DrawEngine.Scale.YAxisType.AutoOnce;
        }

        /// <summary>
        /// Renders the whole control, including the toolbar and any visible legend, into a bitmap
        /// the size of the control and puts that bitmap on the clipboard as an image.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bitmap= new Bitmap(this.Width, this.Height);
            this.DrawToBitmap(bitmap,this.ClientRectangle);
            Clipboard.SetImage(bitmap);
        }

        /// <summary>
        /// Click handler for the items built in the right-click menu. The Tag holds the marker
        /// number stored there, and that marker becomes the active one. A sender that is not a menu
        /// item is ignored.
        /// </summary>
        public void ActiveMarkerSelect(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                int markerIndex = (int)item.Tag;
                this.m_DrawEngine.CMarkers.Active = markerIndex;
            }
        }

        /// <summary>
        /// One handler serves all four Marker Position items, and the sender picks the move: Peak,
        /// Left, Right or Min. Peak is also the starting value, so any other sender gives a peak
        /// move. The move applies to whichever marker is active.
        /// </summary>
        private void markerPeakToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int activeMarker = m_DrawEngine.CMarkers.Active;
            MkrMoveType moveType = MkrMoveType.Peak;
            if (sender == peakToolStripMenuItem)
            {
                moveType = MkrMoveType.Peak;
            }
            else if (sender == nextPeakLeftToolStripMenuItem)
            {
                moveType = MkrMoveType.Left;
            }
            else if (sender == nextPeakRightToolStripMenuItem)
            {
                moveType = MkrMoveType.Right;
            }
            else if (sender == minimumToolStripMenuItem)
            {
                moveType = MkrMoveType.Min;
            }
            m_DrawEngine.CMarkers[activeMarker].MoveTo(moveType);
        }

        /// <summary>
        /// Starts a legend drag on a left press on the panel or on any of its labels, because
        /// SetLegendText wires each label to this handler too. The move and release handlers are
        /// added to the pressed control for this drag only.
        /// </summary>
        private void legend_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_StartLoc = e.Location;
                ((Control)sender).MouseUp += legend_MouseUp;
                ((Control)sender).MouseMove += legend_MouseMove;
            }
        }

        /// <summary>
        /// Ends the drag by removing both handlers from the control that was pressed, so pointer
        /// moves after the release do not move the legend.
        /// </summary>
        private void legend_MouseUp(object sender, MouseEventArgs e)
        {
            ((Control)sender).MouseMove -= legend_MouseMove;
            ((Control)sender).MouseUp -= legend_MouseUp;
        }

        /// <summary>
        /// Shifts the legend by how far the pointer is from the grab point. Pointer positions are
        /// relative to the pressed control, which moves with the legend, so the grab point stays
        /// under the pointer. For example, with a grab at (10, 5), the pointer now at (14, 8) and
        /// the legend at (3, 27), the legend moves to (7, 30).
        /// </summary>
        private void legend_MouseMove(object sender, MouseEventArgs e)
        {
            legend.Location = new Point(legend.Location.X - (m_StartLoc.X - e.X), legend.Location.Y - (m_StartLoc.Y - e.Y));
        }

        /// <summary>
        /// This method sets the legend text.
        /// legend.Visible is set to false when parameter is null.
        /// </summary>
        public void SetLegendText(string[] inText)
        {
            // Null hides the panel and returns before the stored labels, the label controls or the
            // display mode are touched.
            if (inText == null)
            {
                this.legend.Visible = false;
                return;
            }
            // The old label controls are removed and one new label is built per entry.
            m_LegendLabels = new string[inText.Length];
            inText.CopyTo(m_LegendLabels, 0);
            int traces = this.m_LegendLabels.Length;
            legend.Controls.Clear();

            // The panel is 72 pixels wide and 17 pixels tall per trace, and label i sits at y = 2
            // + 17 i. Three traces give a 51-pixel panel with labels at 2, 19 and 36. An empty
            // array gives a panel of height 0, which Auto mode still counts as having labels.
            legend.Size = new Size(72, 17 * traces);
            for (int i = 0; i < traces; i++)
            {
                Label label = new Label();
                this.legend.Controls.Add(label);
                label.AutoSize = true;
                // Labels size themselves to their text but are capped at 72 by 13 pixels, so long
                // text is cut off at the panel width.
                label.MaximumSize = new Size(72, 13);
                label.Size = new System.Drawing.Size(1, 13);
                label.TabIndex = 0;
                // Each label passes a press to the drag handler, so the legend can be grabbed
                // anywhere on it. Label i takes the colour of trace i from CDraw, so labels line
                // up with traces by position.
                label.MouseDown += legend_MouseDown;
                label.Location = new Point(3, 2+ i * 17);
                label.Text = this.m_LegendLabels[i];
                label.ForeColor = this.CDraw.Color[i];
            }
            // Reapplies the current mode, so in Auto mode storing a non-null label set makes the
            // legend appear.
            SetLegendMode(m_LegendDisplay);
        }

        /// <summary>
        /// This method gets the Legend Text and returns null if Legend is not visible.
        /// </summary>
        /// <returns>An array of legend strings or null</returns>
        public string[] GetLegendText()
        {
            string[] array;
            // A hidden legend gives null even when labels are stored. Clone passes that null on,
            // and the copy's legend is then hidden.
            if (!legend.Visible)
            {
                return null;
            }
            // Texts are read back from the panel's child controls in order, and an entry stays
            // null for any child that is not a label.
            array = new string[legend.Controls.Count];
            for (int i = 0; i < array.Length; i++)
            {
                Label label = legend.Controls[i] as Label;
                if (label != null)
                {
                    array[i] = label.Text;
                }
            }
            return array;
        }

        private void openNewWindowMenuItem_Click(object sender, EventArgs e)
        {
            // Shows a copy of this chart in a new form that does not block this one. Clone returns
            // object, hence the cast.
            Form newWindow = new Form();
            PhysicsDrawEngineCtl ctl = this.Clone() as PhysicsDrawEngineCtl;
            ctl.Dock = DockStyle.Fill;
            ctl.Height = this.Height;
            ctl.Width = this.Width;
            // The form is made 4 pixels wider and 10 pixels taller than this control, and docking
            // makes the clone fill it. The form title comes from the copied Text.
            newWindow.Width = this.Width + 4;
            newWindow.Height = this.Height + 10;
            newWindow.Controls.Add(ctl);
            newWindow.Text = ctl.Text;
            newWindow.Show();
            // The clone is refreshed after the form is shown, so it draws with the copied
            // settings.
            ctl.Refresh();
        }

        /// <summary>
        /// Builds a new control and copies settings in layers. The pass-through properties come
        /// first, then per-trace data, then the own properties of CDraw, CGrid, CMarkers and
        /// CScale, and the legend text last. Where the same setting is reached both by a
        /// pass-through property and by a helper object, the later helper-object assignment is the
        /// one left in place.
        /// </summary>
        public object Clone()
        {
            PhysicsDrawEngineCtl ctl = new PhysicsDrawEngineCtl();
            ctl.m_DrawEngine.AnnIsLinesTopAuto = this.AnnIsLinesTopAuto;
            ctl.m_DrawEngine.AnnXColor = this.AnnXColor;
            // Values of the enum types declared in this class are set through the clone's own
            // properties, and most other values go straight to its inner chart.
            ctl.AnnXNumberType = this.AnnXNumberType;
            ctl.m_DrawEngine.AnnXTitle = this.AnnXTitle;
            ctl.m_DrawEngine.AnnXVisible = this.AnnXVisible;
            ctl.m_DrawEngine.AnnXYIsForeColor = this.AnnXYIsForeColor;
            ctl.m_DrawEngine.AnnYColor = this.AnnYColor;
            ctl.AnnYNumberType = this.AnnYNumberType;
            ctl.m_DrawEngine.AnnYTitle = this.AnnYTitle;
            ctl.m_DrawEngine.AnnYVisible = this.AnnYVisible;
            ctl.BorderStyle = this.BorderStyle;
            ctl.m_DrawEngine.CtlBelow = this.CtlBelow;
            ctl.m_DrawEngine.DataCount = this.DataCount;
            ctl.m_DrawEngine.DataScan = this.DataScan;
            ctl.m_DrawEngine.DataXUnit = this.DataXUnit;
            ctl.m_DrawEngine.DataYUnit = this.DataYUnit;
            ctl.m_DrawEngine.DebugMask = this.DebugMask;
            ctl.m_DrawEngine.DebugName = this.DebugName;
            ctl.m_DrawEngine.DrawAltColor = this.DrawAltColor;
            ctl.DrawBarType = this.DrawBarType;
            ctl.m_DrawEngine.DrawColor = this.DrawColor;
            ctl.DrawGraphType = this.DrawGraphType;
            ctl.DrawLimit = this.DrawLimit;
            ctl.m_DrawEngine.DrawLineWidth = this.DrawLineWidth;
            ctl.DrawPointType = this.DrawPointType;
            ctl.m_DrawEngine.DrawShapeSize = this.DrawShapeSize;
            ctl.DrawShapeType = this.DrawShapeType;
            ctl.m_DrawEngine.DrawSymColor = this.DrawSymColor;
            ctl.DrawSymPilotShape = this.DrawSymPilotShape;
            ctl.m_DrawEngine.DrawSymPilotSize = this.DrawSymPilotSize;
            ctl.DrawSymStateShape = this.DrawSymStateShape;
            ctl.m_DrawEngine.DrawSymStateSize = this.DrawSymStateSize;
            ctl.DrawSymType = this.DrawSymType;
            // ForeColor, Name and Text belong to this user control, not to the chart. Text later
            // becomes the title of the new window.
            ctl.ForeColor = this.ForeColor;           
            ctl.m_DrawEngine.GridBackColor = this.GridBackColor;
            ctl.m_DrawEngine.GridBorderColor = this.GridBorderColor;
            ctl.m_DrawEngine.GridBorderLineWidth = this.GridBorderLineWidth;
            ctl.GridBorderStyle = this.GridBorderStyle;
            ctl.m_DrawEngine.GridColor = this.GridColor;
            ctl.m_DrawEngine.GridLineWidth = this.GridLineWidth;
            ctl.m_DrawEngine.GridText = this.GridText;
            ctl.m_DrawEngine.GridVisible = this.GridVisible;
            ctl.GridXLineType = this.GridXLineType;
            ctl.m_DrawEngine.GridXMaxDecades = this.GridXMaxDecades;
            ctl.m_DrawEngine.GridXTicks = this.GridXTicks;
            ctl.GridYLineType = this.GridYLineType;
            ctl.m_DrawEngine.GridYTicks = this.GridYTicks;           
            ctl.m_DrawEngine.MkrColor = this.MkrColor;
            ctl.m_DrawEngine.MkrIsOnDataPoint = this.MkrIsOnDataPoint;
            ctl.m_DrawEngine.MkrsCount = this.MkrsCount;
            ctl.MkrShape = this.MkrShape;
            ctl.m_DrawEngine.MkrsIsAnnotVisible = this.MkrsIsAnnotVisible;
            ctl.m_DrawEngine.MkrsIsCustom = this.MkrsIsCustom;
            ctl.m_DrawEngine.MkrsIsKeyEnable = this.MkrsIsKeyEnable;
            ctl.m_DrawEngine.MkrsIsMouseEnable = this.MkrsIsMouseEnable;
            ctl.m_DrawEngine.MkrsLineWidth = this.MkrsLineWidth;
            ctl.m_DrawEngine.MkrVisible = this.MkrVisible;
            ctl.Name = this.Name;
            ctl.SclXCoordinate= this.SclXCoordinate;
            ctl.m_DrawEngine.SclXDataMax = this.SclXDataMax;
            ctl.m_DrawEngine.SclXDataMin = this.SclXDataMin;
            ctl.SclXStyle = this.SclXStyle;
            ctl.SclYCoordinate = this.SclYCoordinate;
            ctl.m_DrawEngine.SclYMax = this.SclYMax;
            ctl.m_DrawEngine.SclYMin = this.SclYMin;
            ctl.SclYStyle = this.SclYStyle;
            ctl.m_DrawEngine.TraceAbove = this.TraceAbove;
            ctl.Text = this.Text;
            // Copies each trace's settings for every trace up to DataCount. Sample data is copied
            // only when the source trace holds samples, and an empty source trace leaves the
            // clone's trace as it was created.
            for (int i=0;i< this.m_DrawEngine.DataCount;i++)
            {
                ctl.m_DrawEngine.CData[i].AltLimitTraceLower = CData[i].AltLimitTraceLower;
                ctl.m_DrawEngine.CData[i].AltLimitTraceUpper = CData[i].AltLimitTraceUpper;
                ctl.m_DrawEngine.CData[i].AltRegions = CData[i].AltRegions;
                ctl.m_DrawEngine.CData[i].CanBeAutoScaled = CData[i].CanBeAutoScaled;
                ctl.m_DrawEngine.CData[i].CordMask = CData[i].CordMask;
                if (this.m_DrawEngine.CData[i].Count > 0)
                {
                   // DataSet receives the source's data, complex and X flags and count, with 0 as
                   // the last argument.
                   ctl.m_DrawEngine.CData[i].DataSet(CData[i].DataAsSet, CData[i].IsComplex, CData[i].IsX, CData[i].Count, 0);
                }
                ctl.m_DrawEngine.CData[i].DispRegions = CData[i].DispRegions;
                ctl.m_DrawEngine.CData[i].IsMinMax = CData[i].IsMinMax;
                ctl.m_DrawEngine.CData[i].IsXScaled = CData[i].IsXScaled;
            }

            // Draw settings include the zoom box rectangle and its visibility, so a copy made
            // during a drag also has the box.
            ctl.m_DrawEngine.CDraw.AltColor = this.CDraw.AltColor;
            ctl.m_DrawEngine.CDraw.AvgColor = this.CDraw.AvgColor;
            ctl.m_DrawEngine.CDraw.AvgLineWidth = this.CDraw.AvgLineWidth;
            ctl.m_DrawEngine.CDraw.BarColors = this.CDraw.BarColors;
            ctl.m_DrawEngine.CDraw.BarType = this.CDraw.BarType;
            ctl.m_DrawEngine.CDraw.BoxRectangle = this.CDraw.BoxRectangle;
            ctl.m_DrawEngine.CDraw.BoxVisible = this.CDraw.BoxVisible;
            ctl.m_DrawEngine.CDraw.Color = this.CDraw.Color;
            ctl.m_DrawEngine.CDraw.DrawLimit = this.CDraw.DrawLimit;
            ctl.m_DrawEngine.CDraw.GraphType = this.CDraw.GraphType;
            ctl.m_DrawEngine.CDraw.IsMinMaxConnect = this.CDraw.IsMinMaxConnect;
            ctl.m_DrawEngine.CDraw.IsOnlySymbols = this.CDraw.IsOnlySymbols;
            ctl.m_DrawEngine.CDraw.LineTypes = this.CDraw.LineTypes;
            ctl.m_DrawEngine.CDraw.LineWidth = this.CDraw.LineWidth;
            ctl.m_DrawEngine.CDraw.MgnColor = this.CDraw.MgnColor;
            ctl.m_DrawEngine.CDraw.Order = this.CDraw.Order;
            ctl.m_DrawEngine.CDraw.SegColors = this.CDraw.SegColors;
            ctl.m_DrawEngine.CDraw.ShapeSize = this.CDraw.ShapeSize;
            ctl.m_DrawEngine.CDraw.ShapeType = this.CDraw.ShapeType;
            ctl.m_DrawEngine.CDraw.SymColor = this.CDraw.SymColor;
            ctl.m_DrawEngine.CDraw.SymColors = this.CDraw.SymColors;
            ctl.m_DrawEngine.CDraw.SymPilotShape = this.CDraw.SymPilotShape;
            ctl.m_DrawEngine.CDraw.SymPilotSize = this.CDraw.SymPilotSize;
            ctl.m_DrawEngine.CDraw.SymStateExtent = this.CDraw.SymStateExtent;
            ctl.m_DrawEngine.CDraw.SymStateShape = this.CDraw.SymStateShape;
            ctl.m_DrawEngine.CDraw.SymStateSize = this.CDraw.SymStateSize;
            ctl.m_DrawEngine.CDraw.SymType = this.CDraw.SymType;
            ctl.m_DrawEngine.CDraw.SymTypes = this.CDraw.SymTypes;
            ctl.m_DrawEngine.CDraw.Visible = this.CDraw.Visible;

            // Grid settings are read from the inner chart's CGrid, which has no pass-through
            // accessor on this control.
            ctl.m_DrawEngine.CGrid.BackColor = this.m_DrawEngine.CGrid.BackColor;
            ctl.m_DrawEngine.CGrid.BorderColor = this.m_DrawEngine.CGrid.BorderColor;
            ctl.m_DrawEngine.CGrid.BorderLineWidth = this.m_DrawEngine.CGrid.BorderLineWidth;
            ctl.m_DrawEngine.CGrid.BorderStyle = this.m_DrawEngine.CGrid.BorderStyle;
            ctl.m_DrawEngine.CGrid.Color = this.m_DrawEngine.CGrid.Color;
            ctl.m_DrawEngine.CGrid.DataPerimeter = this.m_DrawEngine.CGrid.DataPerimeter;
            ctl.m_DrawEngine.CGrid.LineWidth = this.m_DrawEngine.CGrid.LineWidth;
            ctl.m_DrawEngine.CGrid.Text = this.m_DrawEngine.CGrid.Text;
            ctl.m_DrawEngine.CGrid.XLineType = this.m_DrawEngine.CGrid.XLineType;
            ctl.m_DrawEngine.CGrid.XMaxDecades = this.m_DrawEngine.CGrid.XMaxDecades;
            ctl.m_DrawEngine.CGrid.XPerTick = this.m_DrawEngine.CGrid.XPerTick;
            ctl.m_DrawEngine.CGrid.XTicks = this.m_DrawEngine.CGrid.XTicks;
            ctl.m_DrawEngine.CGrid.XTickType = this.m_DrawEngine.CGrid.XTickType;
            ctl.m_DrawEngine.CGrid.YLineType = this.m_DrawEngine.CGrid.YLineType;
            ctl.m_DrawEngine.CGrid.YPerTick = this.m_DrawEngine.CGrid.YPerTick;
            ctl.m_DrawEngine.CGrid.YTicks = this.m_DrawEngine.CGrid.YTicks;
            ctl.m_DrawEngine.CGrid.YTickType = this.m_DrawEngine.CGrid.YTickType;            

            // Marker settings cover the active index, count, flags and line width. No individual
            // marker is copied in this block.
            ctl.m_DrawEngine.CMarkers.Active = this.m_DrawEngine.CMarkers.Active;
            ctl.m_DrawEngine.CMarkers.Count = this.m_DrawEngine.CMarkers.Count;
            ctl.m_DrawEngine.CMarkers.IsAnnotVisible = this.m_DrawEngine.CMarkers.IsAnnotVisible;
            ctl.m_DrawEngine.CMarkers.IsBarConsolidate = this.m_DrawEngine.CMarkers.IsBarConsolidate;
            ctl.m_DrawEngine.CMarkers.IsCustom = this.m_DrawEngine.CMarkers.IsCustom;
            ctl.m_DrawEngine.CMarkers.IsKeyEnable = this.m_DrawEngine.CMarkers.IsKeyEnable;
            ctl.m_DrawEngine.CMarkers.IsMouseEnable = this.m_DrawEngine.CMarkers.IsMouseEnable;
            ctl.m_DrawEngine.CMarkers.LineWidth = this.m_DrawEngine.CMarkers.LineWidth;

            // Scale settings are copied, including the x and y limits and styles, so a zoomed
            // chart opens with the same zoom in the new window.
            ctl.m_DrawEngine.CScale.AperturePct = this.m_DrawEngine.CScale.AperturePct;
            ctl.m_DrawEngine.CScale.CodeOrder = this.m_DrawEngine.CScale.CodeOrder;
            ctl.m_DrawEngine.CScale.EyeLength = this.m_DrawEngine.CScale.EyeLength;
            ctl.m_DrawEngine.CScale.InputImpedance = this.m_DrawEngine.CScale.InputImpedance;
            ctl.m_DrawEngine.CScale.IsAvgCalc = this.m_DrawEngine.CScale.IsAvgCalc;
            ctl.m_DrawEngine.CScale.LimitData = this.m_DrawEngine.CScale.LimitData;
            ctl.m_DrawEngine.CScale.PhaseCenter = this.m_DrawEngine.CScale.PhaseCenter;
            ctl.m_DrawEngine.CScale.PhaseOffset = this.m_DrawEngine.CScale.PhaseOffset;
            ctl.m_DrawEngine.CScale.PhaseWrap = this.m_DrawEngine.CScale.PhaseWrap;
            ctl.m_DrawEngine.CScale.PolarXCenter = this.m_DrawEngine.CScale.PolarXCenter;
            ctl.m_DrawEngine.CScale.XAxisMax = this.m_DrawEngine.CScale.XAxisMax;
            ctl.m_DrawEngine.CScale.XAxisMin = this.m_DrawEngine.CScale.XAxisMin;
            ctl.m_DrawEngine.CScale.XCoordinate = this.m_DrawEngine.CScale.XCoordinate;
            ctl.m_DrawEngine.CScale.XDataMax = this.m_DrawEngine.CScale.XDataMax;
            ctl.m_DrawEngine.CScale.XDataMin = this.m_DrawEngine.CScale.XDataMin;
            ctl.m_DrawEngine.CScale.XStyle = this.m_DrawEngine.CScale.XStyle;
            ctl.m_DrawEngine.CScale.YBaseStyle = this.m_DrawEngine.CScale.YBaseStyle;
            ctl.m_DrawEngine.CScale.YCoordinate = this.m_DrawEngine.CScale.YCoordinate;
            ctl.m_DrawEngine.CScale.YMax = this.m_DrawEngine.CScale.YMax;
            ctl.m_DrawEngine.CScale.YMin = this.m_DrawEngine.CScale.YMin;
            ctl.m_DrawEngine.CScale.YPeakStyle = this.m_DrawEngine.CScale.YPeakStyle;
            ctl.m_DrawEngine.CScale.YScaleFactor = this.m_DrawEngine.CScale.YScaleFactor;
            ctl.m_DrawEngine.CScale.YStyle = this.m_DrawEngine.CScale.YStyle;
            ctl.m_DrawEngine.CScale.YxStyle = this.m_DrawEngine.CScale.YxStyle;

            // Legend text is copied after the CDraw colours because SetLegendText colours each
            // label from CDraw.Color. The clone keeps its default Auto mode, so copied labels
            // show, and a null from a hidden legend hides the clone's legend.
            ctl.SetLegendText(GetLegendText());

            return ctl;
        }

        private void ZoomButton_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Turning Zoom on saves each marker's visibility into m_VisibleMarkers and hides every
        /// marker. Turning Zoom off shows again only the markers saved as visible and leaves the
        /// others as they are. Both branches do nothing when CMarkers is null.
        /// </summary>
        private void ZoomButton_CheckedChanged(object sender, EventArgs e)
        {
            if (ZoomButton.Checked)
            {
                if (this.m_DrawEngine.CMarkers != null)
                {
                    for (int i = 0; i < this.m_DrawEngine.CMarkers.Count; i++)
                    {
                        m_VisibleMarkers[i] = this.m_DrawEngine.CMarkers[i].Visible;
                        m_DrawEngine.CMarkers[i].Visible = false;
                    }
                }
            }
            else
            {
                if (this.m_DrawEngine.CMarkers != null)
                {
                    for (int i = 0; i < this.m_DrawEngine.CMarkers.Count; i++)
                    {
                        if (m_VisibleMarkers[i])
                        {
                            m_DrawEngine.CMarkers[i].Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// At load time, connects the shared check handler to every menu item in the Legend
        /// drop-down. It then applies the current mode, which also puts the chart in the table
        /// column that mode needs.
        /// </summary>
        private void PhysicsDrawEngineCtl_Load(object sender, EventArgs e)
        {
            foreach (object o in ShowLegendButton.DropDownItems)
            {
                if (o is ToolStripMenuItem)
                {
                    ToolStripMenuItem item = o as ToolStripMenuItem;
                    item.Click += new EventHandler(CheckedButton_Checked);
                }
            }
            SetLegendMode(m_LegendDisplay);
        }

        /// <summary>
        /// Makes the Legend items act like radio buttons: the clicked item is checked and every
        /// other menu item in the same drop-down is cleared. The items have CheckOnClick set, so
        /// clicking the item that is already checked first toggles it off, and this handler then
        /// turns it back on. Each item's CheckedChanged handler applies its mode only when that
        /// item becomes checked, so clearing the others sets no mode.
        /// </summary>
        private void CheckedButton_Checked(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = true;
            foreach (object data in item.Owner.Items)
            {
                if (data is ToolStripMenuItem && data != item)
                {
                    ((ToolStripMenuItem)data).Checked = false;
                }
            }
        }

        /// <summary>
        /// Lets SetLegendMode call itself again on the control's own thread.
        /// </summary>
        private delegate void SetLegendDelegate(LegendDisplayType displayMode);
        /// <summary>
        /// When it is called from another thread, it re-invokes itself on the control's thread with
        /// the same mode and returns, because the control changes below have to happen on that
        /// thread. Invoke waits for that call to finish.
        /// </summary>
        private void SetLegendMode(LegendDisplayType displayMode)
        {
            if (this.InvokeRequired)
            {
               SetLegendDelegate del= new SetLegendDelegate(SetLegendMode);
               this.Invoke(del,displayMode);
               return;
            }
            // The toolbar items apply their mode here, so the mode is kept here too.
            m_LegendDisplay = displayMode;

            bool showLegend = false;
            switch (displayMode)
            {
                // Auto follows the stored labels: the legend is hidden until SetLegendText has
                // stored a non-null array and shown after that.
                case LegendDisplayType.Auto:
                    if (m_LegendLabels == null)
                    {
                        showLegend = false;
                    }
                    else
                    {
                        showLegend = true;
                    }
                    break;
                case LegendDisplayType.Hide:
                    showLegend = false;
                    break;
                case LegendDisplayType.Show:
                    showLegend = true;
                    break;
            }

            if (showLegend)
            {
                this.legend.Visible = true;
                // The legend sits in column 0 and the chart in column 1. When the legend is
                // hidden, the chart moves to column 0 and spans both columns, filling the width
                // the legend used. The span is cut before the move, as Mono's table layout
                // throws on a span that runs past the last column.
                this.tableLayoutPanel1.SetColumnSpan(this.m_DrawEngine, 1);
                this.tableLayoutPanel1.SetColumn(this.m_DrawEngine, 1);
            }
            else
            {
                // Hiding puts the chart in column 0 first and only then widens it to span both
                // columns, so the span stays within the table's two columns at every step.
                this.legend.Visible = false;
                this.tableLayoutPanel1.SetColumn(this.m_DrawEngine, 0);
                this.tableLayoutPanel1.SetColumnSpan(this.m_DrawEngine, 2);
            }
        }

        /// <summary>
        /// Each of the three items applies its mode only when it becomes checked. The unchecking
        /// done by CheckedButton_Checked reaches these handlers and has no effect.
        /// </summary>
        private void AutoShowLegend_CheckedChanged(object sender, EventArgs e)
        {
            if (AutoShowLegend.Checked)
            {
                SetLegendMode(LegendDisplayType.Auto);
            }
        }

        /// <summary>
        /// Show forces the legend on even when no labels have been stored. The panel then keeps
        /// whatever size it last had, which is the designer's 66 by 240 if labels were never set.
        /// </summary>
        private void ShowLegend_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowLegend.Checked)
            {
                SetLegendMode(LegendDisplayType.Show);
            }
        }

        /// <summary>
        /// Hide turns the legend off and gives its column to the chart, whatever labels are stored.
        /// </summary>
        private void HideLegend_CheckedChanged(object sender, EventArgs e)
        {
            if (HideLegend.Checked)
            {
                SetLegendMode(LegendDisplayType.Hide);
            }
        }
    }
}
