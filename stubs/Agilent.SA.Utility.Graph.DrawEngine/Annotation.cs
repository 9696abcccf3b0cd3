// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: the axis texts of a chart, the four limits of the scale beside the grid's corners.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Annotation
    {
        public enum TextType
        {
            None,
            Y_Top,
            Y_Bottom,
            X_Left,
            X_Right
        }

        private DrawEngineCtl m_Owner;

        internal Annotation(DrawEngineCtl owner)
        {
            m_Owner = owner;
        }

        public string XTitle { get; set; }
        public string YTitle { get; set; }

        /// <summary>
        /// Which axis text holds the point, or None.
        /// </summary>
        public TextType TextAtPoint(Point point)
        {
            for (TextType type = TextType.Y_Top; type <= TextType.X_Right; type++)
            {
                if (TextRectangle(type).Contains(point))
                {
                    return type;
                }
            }
            return TextType.None;
        }

        internal string Text(TextType type)
        {
            Scale scale = m_Owner.CScale;
            switch (type)
            {
                case TextType.Y_Top:
                    return scale.YMax.ToString("G4");
                case TextType.Y_Bottom:
                    return scale.YMin.ToString("G4");
                case TextType.X_Left:
                    return scale.XDataMin.ToString("G4");
                default:
                    return scale.XDataMax.ToString("G4");
            }
        }

        /// <summary>
        /// YMax and YMin stand left of the grid's top and bottom; XDataMin and XDataMax stand under
        /// its left and right ends.
        /// </summary>
        internal Rectangle TextRectangle(TextType type)
        {
            Rectangle grid = m_Owner.CGrid.Rectangle;
            Size size = TextRenderer.MeasureText(Text(type), m_Owner.Font);
            switch (type)
            {
                case TextType.Y_Top:
                    return new Rectangle(new Point(grid.Left - 2 - size.Width, grid.Top), size);
                case TextType.Y_Bottom:
                    return new Rectangle(new Point(grid.Left - 2 - size.Width, grid.Bottom - size.Height), size);
                case TextType.X_Left:
                    return new Rectangle(new Point(grid.Left, grid.Bottom + 2), size);
                default:
                    return new Rectangle(new Point(grid.Right - size.Width, grid.Bottom + 2), size);
            }
        }
    }
}
