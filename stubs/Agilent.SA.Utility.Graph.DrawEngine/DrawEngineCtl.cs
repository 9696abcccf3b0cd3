// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository. A plain chart: it paints its traces as lines over a grid, with markers, the zoom box
// and the scale limits as axis text, from the settings held in its sub-objects. The flat
// properties that have a twin on a sub-object read and write that twin; the rest are only held.
using System.Drawing;
using System.Windows.Forms;
using static Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class DrawEngineCtl : UserControl
    {
        private Data m_Data;
        private Draw m_Draw;
        private Grid m_Grid;
        private Map m_Map;
        private Markers m_Markers;
        private Scale m_Scale;
        private Annotation m_Annotation;

        public DrawEngineCtl()
        {
            m_Data = new Data(this);
            m_Draw = new Draw(this);
            m_Grid = new Grid(this);
            m_Map = new Map();
            m_Markers = new Markers(this);
            m_Scale = new Scale(this);
            m_Annotation = new Annotation(this);
            IsRefreshOnChanged = true;
            GridVisible = true;
            AnnXVisible = true;
            AnnYVisible = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public event DrawAfterMarkerEventHandler DrawAfterMarker;

        public Data CData
        {
            get { return m_Data; }
        }
        public Draw CDraw
        {
            get { return m_Draw; }
        }
        public Grid CGrid
        {
            get { return m_Grid; }
        }
        public Map CMap
        {
            get { return m_Map; }
        }
        public Markers CMarkers
        {
            get { return m_Markers; }
        }
        public Scale CScale
        {
            get { return m_Scale; }
        }
        public Annotation CAnnotation
        {
            get { return m_Annotation; }
        }

        public bool AnnIsLinesTopAuto { get; set; }
        public Color AnnXColor { get; set; }
        public PhysicsNumberType AnnXNumberType { get; set; }
        public bool AnnXVisible { get; set; }
        public bool AnnXYIsForeColor { get; set; }
        public Color AnnYColor { get; set; }
        public PhysicsNumberType AnnYNumberType { get; set; }
        public bool AnnYVisible { get; set; }
        public new PhysicsBorderType BorderStyle { get; set; }
        public DrawEngineCtl CtlBelow { get; set; }
        public string[] DataAsStrings { get; set; }
        public IDataScan DataScan { get; set; }
        public string DataXUnit { get; set; }
        public string DataYUnit { get; set; }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public Color DrawColor { get; set; }
        public PhysicsPointDrawType DrawPointType { get; set; }
        public bool GridVisible { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public Color MkrColor { get; set; }
        public bool MkrIsOnDataPoint { get; set; }
        public PhysicsMkrShapeType MkrShape { get; set; }
        public bool MkrVisible { get; set; }
        public ITraceAbove TraceAbove { get; set; }

        /// <summary>
        /// Set by every change that the chart shows; cleared when the chart repaints for it.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// When true, a change repaints the chart at once.
        /// </summary>
        public bool IsRefreshOnChanged { get; set; }

        public PhysicsXAxisType SclXStyle
        {
            get { return (PhysicsXAxisType)m_Scale.XStyle; }
            set { m_Scale.XStyle = (Scale.XAxisType)value; }
        }
        public PhysicsYAxisType SclYStyle
        {
            get { return (PhysicsYAxisType)m_Scale.YStyle; }
            set { m_Scale.YStyle = (Scale.YAxisType)value; }
        }
        public PhysicsXCoordType SclXCoordinate
        {
            get { return m_Scale.XCoordinate; }
            set { m_Scale.XCoordinate = value; }
        }
        public double SclXDataMax
        {
            get { return m_Scale.XDataMax; }
            set { m_Scale.XDataMax = value; }
        }
        public double SclXDataMin
        {
            get { return m_Scale.XDataMin; }
            set { m_Scale.XDataMin = value; }
        }
        public PhysicsYCoordType SclYCoordinate
        {
            get { return m_Scale.YCoordinate; }
            set { m_Scale.YCoordinate = value; }
        }
        public double SclYMax
        {
            get { return m_Scale.YMax; }
            set { m_Scale.YMax = value; }
        }
        public double SclYMin
        {
            get { return m_Scale.YMin; }
            set { m_Scale.YMin = value; }
        }
        public Color GridBackColor
        {
            get { return m_Grid.BackColor; }
            set { m_Grid.BackColor = value; }
        }
        public Color GridBorderColor
        {
            get { return m_Grid.BorderColor; }
            set { m_Grid.BorderColor = value; }
        }
        public float GridBorderLineWidth
        {
            get { return m_Grid.BorderLineWidth; }
            set { m_Grid.BorderLineWidth = value; }
        }
        public PhysicsBorderType GridBorderStyle
        {
            get { return m_Grid.BorderStyle; }
            set { m_Grid.BorderStyle = value; }
        }
        public Color GridColor
        {
            get { return m_Grid.Color; }
            set { m_Grid.Color = value; }
        }
        public float GridLineWidth
        {
            get { return m_Grid.LineWidth; }
            set { m_Grid.LineWidth = value; }
        }
        public string[] GridText
        {
            get { return m_Grid.Text; }
            set { m_Grid.Text = value; }
        }
        public PhysicsGridDrawType GridXLineType
        {
            get { return m_Grid.XLineType; }
            set { m_Grid.XLineType = value; }
        }
        public double GridXMaxDecades
        {
            get { return m_Grid.XMaxDecades; }
            set { m_Grid.XMaxDecades = value; }
        }
        public short GridXTicks
        {
            get { return m_Grid.XTicks; }
            set { m_Grid.XTicks = value; }
        }
        public PhysicsGridDrawType GridYLineType
        {
            get { return m_Grid.YLineType; }
            set { m_Grid.YLineType = value; }
        }
        public short GridYTicks
        {
            get { return m_Grid.YTicks; }
            set { m_Grid.YTicks = value; }
        }
        public int MkrsCount
        {
            get { return m_Markers.Count; }
            set { m_Markers.Count = value; }
        }
        public bool MkrsIsAnnotVisible
        {
            get { return m_Markers.IsAnnotVisible; }
            set { m_Markers.IsAnnotVisible = value; }
        }
        public bool MkrsIsCustom
        {
            get { return m_Markers.IsCustom; }
            set { m_Markers.IsCustom = value; }
        }
        public bool MkrsIsKeyEnable
        {
            get { return m_Markers.IsKeyEnable; }
            set { m_Markers.IsKeyEnable = value; }
        }
        public bool MkrsIsMouseEnable
        {
            get { return m_Markers.IsMouseEnable; }
            set { m_Markers.IsMouseEnable = value; }
        }
        public float MkrsLineWidth
        {
            get { return m_Markers.LineWidth; }
            set { m_Markers.LineWidth = value; }
        }
        public string AnnXTitle
        {
            get { return m_Annotation.XTitle; }
            set { m_Annotation.XTitle = value; }
        }
        public string AnnYTitle
        {
            get { return m_Annotation.YTitle; }
            set { m_Annotation.YTitle = value; }
        }
        public int DataCount
        {
            get { return m_Data.Count; }
            set { m_Data.Count = value; }
        }
        public Color DrawAltColor
        {
            get { return m_Draw.AltColor; }
            set { m_Draw.AltColor = value; }
        }
        public PhysicsBarDrawType DrawBarType
        {
            get { return m_Draw.BarType; }
            set { m_Draw.BarType = value; }
        }
        public PhysicsGraphDrawType DrawGraphType
        {
            get { return m_Draw.GraphType; }
            set { m_Draw.GraphType = value; }
        }
        public PhysicsDrawLimitType DrawLimit
        {
            get { return m_Draw.DrawLimit; }
            set { m_Draw.DrawLimit = value; }
        }
        public float DrawLineWidth
        {
            get { return m_Draw.LineWidth; }
            set { m_Draw.LineWidth = value; }
        }
        public int DrawShapeSize
        {
            get { return m_Draw.ShapeSize; }
            set { m_Draw.ShapeSize = value; }
        }
        public PhysicsShapeDrawType DrawShapeType
        {
            get { return m_Draw.ShapeType; }
            set { m_Draw.ShapeType = value; }
        }
        public Color DrawSymColor
        {
            get { return m_Draw.SymColor; }
            set { m_Draw.SymColor = value; }
        }
        public PhysicsStateType DrawSymPilotShape
        {
            get { return m_Draw.SymPilotShape; }
            set { m_Draw.SymPilotShape = value; }
        }
        public float DrawSymPilotSize
        {
            get { return m_Draw.SymPilotSize; }
            set { m_Draw.SymPilotSize = value; }
        }
        public PhysicsStateType DrawSymStateShape
        {
            get { return m_Draw.SymStateShape; }
            set { m_Draw.SymStateShape = value; }
        }
        public float DrawSymStateSize
        {
            get { return m_Draw.SymStateSize; }
            set { m_Draw.SymStateSize = value; }
        }
        public PhysicsSymbolDrawType DrawSymType
        {
            get { return m_Draw.SymType; }
            set { m_Draw.SymType = value; }
        }

        public void RefreshIfChanged()
        {
            if (IsChanged)
            {
                IsChanged = false;
                Refresh();
            }
        }

        internal void Changed()
        {
            IsChanged = true;
            if (IsRefreshOnChanged)
            {
                RefreshIfChanged();
            }
        }

        /// <summary>
        /// The arrow keys reach KeyDown, so the markers can be moved with them.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle grid = m_Grid.Rectangle;
            Scale.Convert convert = m_Scale.CConvert;
            using (SolidBrush back = new SolidBrush(m_Grid.BackColor))
            {
                g.FillRectangle(back, grid);
            }
            if (GridVisible)
            {
                using (Pen pen = new Pen(m_Grid.Color, m_Grid.LineWidth))
                {
                    for (int i = 1; i < m_Grid.XTicks; i++)
                    {
                        int x = grid.Left + i * grid.Width / m_Grid.XTicks;
                        g.DrawLine(pen, x, grid.Top, x, grid.Bottom);
                    }
                    for (int i = 1; i < m_Grid.YTicks; i++)
                    {
                        int y = grid.Top + i * grid.Height / m_Grid.YTicks;
                        g.DrawLine(pen, grid.Left, y, grid.Right, y);
                    }
                }
            }
            using (Pen pen = new Pen(m_Grid.BorderColor, m_Grid.BorderLineWidth))
            {
                g.DrawRectangle(pen, grid);
            }

            g.SetClip(grid);
            for (int t = 0; t < m_Data.Count; t++)
            {
                double[] values = m_Data[t].Values;
                if (values.Length < 2)
                {
                    continue;
                }
                PointF[] points = new PointF[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    points[i] = new PointF(convert.PixAtX(m_Scale.XAtIndex(i, values.Length)), convert.PixAtY(values[i]));
                }
                using (Pen pen = new Pen(m_Draw.Color[t], m_Draw.LineWidth))
                {
                    g.DrawLines(pen, points);
                }
            }
            for (int m = 0; m < m_Markers.Count; m++)
            {
                Markers.Marker marker = m_Markers[m];
                if (!marker.Visible)
                {
                    continue;
                }
                double[] values = m_Data[marker.Trace].Values;
                if (marker.Index < 0 || marker.Index >= values.Length)
                {
                    continue;
                }
                float x = convert.PixAtX(m_Scale.XAtIndex(marker.Index, values.Length));
                float y = convert.PixAtY(values[marker.Index]);
                PointF[] diamond = new PointF[] { new PointF(x, y - 6), new PointF(x + 5, y), new PointF(x, y + 6), new PointF(x - 5, y) };
                using (SolidBrush brush = new SolidBrush(m_Draw.Color[marker.Trace]))
                using (Pen pen = new Pen(brush))
                {
                    g.DrawPolygon(pen, diamond);
                    if (m == m_Markers.Active)
                    {
                        g.FillPolygon(brush, diamond);
                    }
                }
            }
            if (DrawAfterMarker != null)
            {
                DrawAfterMarker(this, e);
            }
            if (m_Draw.BoxVisible)
            {
                Rectangle box = m_Draw.BoxRectangle;
                g.DrawRectangle(Pens.White, Rectangle.FromLTRB(System.Math.Min(box.Left, box.Right), System.Math.Min(box.Top, box.Bottom),
                    System.Math.Max(box.Left, box.Right), System.Math.Max(box.Top, box.Bottom)));
            }
            g.ResetClip();

            for (Annotation.TextType type = Annotation.TextType.Y_Top; type <= Annotation.TextType.X_Right; type++)
            {
                TextRenderer.DrawText(g, m_Annotation.Text(type), Font, m_Annotation.TextRectangle(type), ForeColor);
            }
            base.OnPaint(e);
        }
    }
}
