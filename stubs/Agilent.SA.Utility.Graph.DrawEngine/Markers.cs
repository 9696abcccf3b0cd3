// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: the markers of a chart, each on a point of one trace, and the searches that move
// them along it.
using System.Collections.Generic;
using Agilent.SA.ComponentCommon;

namespace Agilent.SA.ComponentCommon
{
    public enum MkrMoveType
    {
        Peak,
        Left,
        Right,
        Min
    }

    /// <summary>
    /// The members and order of PhysicsMkrShapeType.
    /// </summary>
    public enum MkrShapeType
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
}

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Markers
    {
        private DrawEngineCtl m_Owner;
        private List<Marker> m_Markers = new List<Marker>();
        private int m_Active;

        internal Markers(DrawEngineCtl owner)
        {
            m_Owner = owner;
        }

        public bool IsAnnotVisible { get; set; }
        public bool IsBarConsolidate { get; set; }
        public bool IsCustom { get; set; }
        public bool IsKeyEnable { get; set; }
        public bool IsMouseEnable { get; set; }
        public float LineWidth { get; set; }

        public Marker this[int index]
        {
            get { return m_Markers[index]; }
        }

        public int Count
        {
            get { return m_Markers.Count; }
            set
            {
                while (m_Markers.Count < value)
                {
                    m_Markers.Add(new Marker(m_Owner));
                }
                if (m_Markers.Count > value)
                {
                    m_Markers.RemoveRange(value, m_Markers.Count - value);
                }
                m_Owner.Changed();
            }
        }

        /// <summary>
        /// The index of the marker that the marker keys and searches move.
        /// </summary>
        public int Active
        {
            get { return m_Active; }
            set { m_Active = value; m_Owner.Changed(); }
        }

        public class Marker
        {
            private DrawEngineCtl m_Owner;
            private bool m_Visible;
            private MkrShapeType m_Shape = MkrShapeType.Auto;
            private int m_Trace;
            private int m_Index;

            internal Marker(DrawEngineCtl owner)
            {
                m_Owner = owner;
            }

            public bool Visible
            {
                get { return m_Visible; }
                set { m_Visible = value; m_Owner.Changed(); }
            }

            public MkrShapeType Shape
            {
                get { return m_Shape; }
                set { m_Shape = value; m_Owner.Changed(); }
            }

            /// <summary>
            /// The trace the marker sits on.
            /// </summary>
            public int Trace
            {
                get { return m_Trace; }
                set { m_Trace = value; m_Owner.Changed(); }
            }

            /// <summary>
            /// The index of the trace point the marker sits on.
            /// </summary>
            public int Index
            {
                get { return m_Index; }
                set { m_Index = value; m_Owner.Changed(); }
            }

            /// <summary>
            /// Peak and Min go to the trace's largest and smallest value. Left and Right go to the
            /// nearest local peak on that side, and the marker stays where there is none.
            /// </summary>
            public void MoveTo(MkrMoveType moveType)
            {
                double[] values = m_Owner.CData[m_Trace].Values;
                int found = m_Index;
                switch (moveType)
                {
                    case MkrMoveType.Peak:
                    case MkrMoveType.Min:
                        found = 0;
                        for (int i = 1; i < values.Length; i++)
                        {
                            if ((moveType == MkrMoveType.Peak) ? (values[i] > values[found]) : (values[i] < values[found]))
                            {
                                found = i;
                            }
                        }
                        break;
                    case MkrMoveType.Left:
                        for (int i = System.Math.Min(m_Index, values.Length - 1) - 1; i > 0; i--)
                        {
                            if (IsLocalPeak(values, i))
                            {
                                found = i;
                                break;
                            }
                        }
                        break;
                    case MkrMoveType.Right:
                        for (int i = m_Index + 1; i < values.Length - 1; i++)
                        {
                            if (IsLocalPeak(values, i))
                            {
                                found = i;
                                break;
                            }
                        }
                        break;
                }
                Index = found;
            }

            private static bool IsLocalPeak(double[] values, int i)
            {
                return values[i] > values[i - 1] && values[i] >= values[i + 1];
            }
        }
    }
}
