// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: the X and Y ranges of a chart, how they follow the data, and the conversion between
// values and pixels of the grid.
using System.Drawing;
using static Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Scale
    {
        /// <summary>
        /// The members and order of PhysicsXAxisType; XSCALE is the fixed range of the axis dialog.
        /// </summary>
        public enum XAxisType
        {
            Fixed,
            Auto,
            AutoDelta,
            XSCALE = Fixed
        }

        /// <summary>
        /// The members and order of PhysicsYAxisType; YSCALE is the fixed range of the axis dialog.
        /// </summary>
        public enum YAxisType
        {
            Fixed,
            Auto,
            Full,
            AutoUp,
            AutoOnce,
            YSCALE = Fixed
        }

        private DrawEngineCtl m_Owner;
        private Convert m_Convert;
        private XAxisType m_XStyle = XAxisType.Auto;
        private YAxisType m_YStyle = YAxisType.Auto;
        private double m_XAxisMin = 0;
        private double m_XAxisMax = 1;
        private double m_XDataMin = 0;
        private double m_XDataMax = 1;
        private double m_YMin = 0;
        private double m_YMax = 1;

        internal Scale(DrawEngineCtl owner)
        {
            m_Owner = owner;
            m_Convert = new Convert(this);
        }

        public double AperturePct { get; set; }
        public int CodeOrder { get; set; }
        public int EyeLength { get; set; }
        public double InputImpedance { get; set; }
        public bool IsAvgCalc { get; set; }
        public double[] LimitData { get; set; }
        public double PhaseCenter { get; set; }
        public double PhaseOffset { get; set; }
        public bool PhaseWrap { get; set; }
        public double PolarXCenter { get; set; }
        public PhysicsXCoordType XCoordinate { get; set; }
        public YAxisType YBaseStyle { get; set; }
        public PhysicsYCoordType YCoordinate { get; set; }
        public YAxisType YPeakStyle { get; set; }
        public double YScaleFactor { get; set; }
        public YAxisType YxStyle { get; set; }

        public Convert CConvert
        {
            get { return m_Convert; }
        }

        /// <summary>
        /// The X value of a trace's first point; the points are spread evenly up to XAxisMax.
        /// </summary>
        public double XAxisMin
        {
            get { return m_XAxisMin; }
            set { m_XAxisMin = value; ApplyAuto(); m_Owner.Changed(); }
        }

        public double XAxisMax
        {
            get { return m_XAxisMax; }
            set { m_XAxisMax = value; ApplyAuto(); m_Owner.Changed(); }
        }

        /// <summary>
        /// The X value at the grid's left edge.
        /// </summary>
        public double XDataMin
        {
            get { return m_XDataMin; }
            set { m_XDataMin = value; m_Owner.Changed(); }
        }

        public double XDataMax
        {
            get { return m_XDataMax; }
            set { m_XDataMax = value; m_Owner.Changed(); }
        }

        public double YMin
        {
            get { return m_YMin; }
            set { m_YMin = value; m_Owner.Changed(); }
        }

        public double YMax
        {
            get { return m_YMax; }
            set { m_YMax = value; m_Owner.Changed(); }
        }

        public XAxisType XStyle
        {
            get { return m_XStyle; }
            set { m_XStyle = value; ApplyAuto(); m_Owner.Changed(); }
        }

        public YAxisType YStyle
        {
            get { return m_YStyle; }
            set { m_YStyle = value; ApplyAuto(); m_Owner.Changed(); }
        }

        /// <summary>
        /// X Auto takes the data range from the axis range. Y Auto and AutoOnce take it from the
        /// smallest and largest values of the traces; AutoOnce does so once and is then Fixed.
        /// </summary>
        internal void ApplyAuto()
        {
            if (m_XStyle == XAxisType.Auto)
            {
                m_XDataMin = m_XAxisMin;
                m_XDataMax = m_XAxisMax;
            }
            if (m_YStyle == YAxisType.Auto || m_YStyle == YAxisType.AutoOnce)
            {
                bool found = false;
                double min = 0;
                double max = 0;
                for (int i = 0; i < m_Owner.CData.Count; i++)
                {
                    foreach (double value in m_Owner.CData[i].Values)
                    {
                        if (!found || value < min)
                        {
                            min = value;
                        }
                        if (!found || value > max)
                        {
                            max = value;
                        }
                        found = true;
                    }
                }
                if (found)
                {
                    m_YMin = min;
                    m_YMax = max;
                    if (m_YStyle == YAxisType.AutoOnce)
                    {
                        m_YStyle = YAxisType.Fixed;
                    }
                }
            }
        }

        /// <summary>
        /// The X value of point index of a trace of count points.
        /// </summary>
        internal double XAtIndex(int index, int count)
        {
            if (count < 2)
            {
                return m_XAxisMin;
            }
            return m_XAxisMin + index * (m_XAxisMax - m_XAxisMin) / (count - 1);
        }

        public class Convert
        {
            private Scale m_Scale;

            internal Convert(Scale scale)
            {
                m_Scale = scale;
            }

            private Rectangle Grid
            {
                get { return m_Scale.m_Owner.CGrid.Rectangle; }
            }

            /// <summary>
            /// The X value at a pixel column: XDataMin at the grid's left edge, XDataMax at its right.
            /// </summary>
            public double XAtPix(int pix)
            {
                return m_Scale.XDataMin + (pix - Grid.Left) * (m_Scale.XDataMax - m_Scale.XDataMin) / Grid.Width;
            }

            /// <summary>
            /// The Y value at a pixel row: YMax at the grid's top edge, YMin at its bottom.
            /// </summary>
            public double YAtPix(int pix)
            {
                return m_Scale.YMax - (pix - Grid.Top) * (m_Scale.YMax - m_Scale.YMin) / Grid.Height;
            }

            internal float PixAtX(double x)
            {
                return (float)(Grid.Left + (x - m_Scale.XDataMin) * Grid.Width / (m_Scale.XDataMax - m_Scale.XDataMin));
            }

            internal float PixAtY(double y)
            {
                return (float)(Grid.Top + (m_Scale.YMax - y) * Grid.Height / (m_Scale.YMax - m_Scale.YMin));
            }
        }
    }
}
