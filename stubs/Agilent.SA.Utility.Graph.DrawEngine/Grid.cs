// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: the grid of a chart, the rectangle that the traces are drawn in.
using System.Drawing;
using static Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Grid
    {
        private DrawEngineCtl m_Owner;

        internal Grid(DrawEngineCtl owner)
        {
            m_Owner = owner;
            BackColor = System.Drawing.Color.Black;
            BorderColor = System.Drawing.Color.Gray;
            BorderLineWidth = 1;
            Color = System.Drawing.Color.FromArgb(64, 64, 64);
            LineWidth = 1;
            XTicks = 10;
            YTicks = 10;
        }

        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderLineWidth { get; set; }
        public PhysicsBorderType BorderStyle { get; set; }
        public Color Color { get; set; }
        public Rectangle DataPerimeter { get; set; }
        public float LineWidth { get; set; }
        public string[] Text { get; set; }
        public PhysicsGridDrawType XLineType { get; set; }
        public double XMaxDecades { get; set; }
        public double XPerTick { get; set; }
        public short XTicks { get; set; }
        public int XTickType { get; set; }
        public PhysicsGridDrawType YLineType { get; set; }
        public double YPerTick { get; set; }
        public short YTicks { get; set; }
        public int YTickType { get; set; }

        /// <summary>
        /// The grid inside the chart's margins: room for the Y texts on the left and the X texts
        /// below.
        /// </summary>
        internal Rectangle Rectangle
        {
            get
            {
                Size size = m_Owner.ClientSize;
                return new Rectangle(64, 8, System.Math.Max(1, size.Width - 76), System.Math.Max(1, size.Height - 32));
            }
        }

        public bool IsInGrid(Point point)
        {
            return Rectangle.Contains(point);
        }
    }
}
