// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: the traces of a chart, one Trace per data set, each holding the values it was given.
using System;
using System.Collections.Generic;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Data
    {
        private DrawEngineCtl m_Owner;
        private List<Trace> m_Traces = new List<Trace>();

        internal Data(DrawEngineCtl owner)
        {
            m_Owner = owner;
        }

        public Trace this[int index]
        {
            get { return m_Traces[index]; }
        }

        internal int Count
        {
            get { return m_Traces.Count; }
            set
            {
                while (m_Traces.Count < value)
                {
                    m_Traces.Add(new Trace(m_Owner));
                }
                if (m_Traces.Count > value)
                {
                    m_Traces.RemoveRange(value, m_Traces.Count - value);
                }
                m_Owner.CScale.ApplyAuto();
                m_Owner.Changed();
            }
        }

        public class Trace
        {
            private DrawEngineCtl m_Owner;
            private double[] m_Values = new double[0];
            private bool m_IsComplex;
            private bool m_IsX;

            internal Trace(DrawEngineCtl owner)
            {
                m_Owner = owner;
            }

            public int AltLimitTraceLower { get; set; }
            public int AltLimitTraceUpper { get; set; }
            public int[] AltRegions { get; set; }
            public bool CanBeAutoScaled { get; set; }
            public int CordMask { get; set; }
            public int[] DispRegions { get; set; }
            public bool IsMinMax { get; set; }
            public bool IsXScaled { get; set; }

            /// <summary>
            /// Copies count values of data, starting at offset, as this trace's values.
            /// </summary>
            public void DataSet(double[] data, bool isComplex, bool isX, int count, int offset)
            {
                m_Values = new double[count];
                Array.Copy(data, offset, m_Values, 0, count);
                m_IsComplex = isComplex;
                m_IsX = isX;
                m_Owner.CScale.ApplyAuto();
                m_Owner.Changed();
            }

            public double[] DataAsSet
            {
                get { return (double[])m_Values.Clone(); }
            }

            public bool IsComplex
            {
                get { return m_IsComplex; }
            }

            public bool IsX
            {
                get { return m_IsX; }
            }

            public int Count
            {
                get { return m_Values.Length; }
            }

            internal double[] Values
            {
                get { return m_Values; }
            }
        }
    }
}
