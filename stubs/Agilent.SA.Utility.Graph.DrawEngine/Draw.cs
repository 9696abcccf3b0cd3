// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: how a chart draws its traces, with a colour for each trace, and the zoom box.
using System.Drawing;
using static Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Draw
    {
        private DrawEngineCtl m_Owner;
        private Rectangle m_BoxRectangle;
        private bool m_BoxVisible;

        internal Draw(DrawEngineCtl owner)
        {
            m_Owner = owner;
            LineWidth = 1;
            Color = new Color[] { System.Drawing.Color.Yellow, System.Drawing.Color.Cyan, System.Drawing.Color.Magenta,
                System.Drawing.Color.Lime, System.Drawing.Color.Orange, System.Drawing.Color.DodgerBlue,
                System.Drawing.Color.Red, System.Drawing.Color.White, System.Drawing.Color.Pink,
                System.Drawing.Color.Gold, System.Drawing.Color.SpringGreen, System.Drawing.Color.Violet };
        }

        public Color AltColor { get; set; }
        public Color AvgColor { get; set; }
        public float AvgLineWidth { get; set; }
        public Color[] BarColors { get; set; }
        public PhysicsBarDrawType BarType { get; set; }
        /// <summary>
        /// The colour of each trace, indexed by trace number.
        /// </summary>
        public Color[] Color { get; set; }
        public PhysicsDrawLimitType DrawLimit { get; set; }
        public PhysicsGraphDrawType GraphType { get; set; }
        public bool IsMinMaxConnect { get; set; }
        public bool IsOnlySymbols { get; set; }
        public int[] LineTypes { get; set; }
        public float LineWidth { get; set; }
        public Color MgnColor { get; set; }
        public int[] Order { get; set; }
        public Color[] SegColors { get; set; }
        public int ShapeSize { get; set; }
        public PhysicsShapeDrawType ShapeType { get; set; }
        public Color SymColor { get; set; }
        public Color[] SymColors { get; set; }
        public PhysicsStateType SymPilotShape { get; set; }
        public float SymPilotSize { get; set; }
        public int SymStateExtent { get; set; }
        public PhysicsStateType SymStateShape { get; set; }
        public float SymStateSize { get; set; }
        public PhysicsSymbolDrawType SymType { get; set; }
        public PhysicsSymbolDrawType[] SymTypes { get; set; }
        public bool[] Visible { get; set; }

        /// <summary>
        /// The zoom box, in pixels of the chart, from the corner where the drag started.
        /// </summary>
        public Rectangle BoxRectangle
        {
            get { return m_BoxRectangle; }
            set { m_BoxRectangle = value; m_Owner.Changed(); }
        }

        public bool BoxVisible
        {
            get { return m_BoxVisible; }
            set { m_BoxVisible = value; m_Owner.Changed(); }
        }

        public void BoxClear()
        {
            BoxVisible = false;
            BoxRectangle = Rectangle.Empty;
        }
    }
}
