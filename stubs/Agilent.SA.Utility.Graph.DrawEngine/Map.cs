// Stand-in for the maker's chart engine Agilent.SA.Utility.Graph.DrawEngine, which is not in the
// repository: the chart's map object, which the controls only hold, and the interfaces and
// delegate that the chart's properties and events are typed with.
using System.Windows.Forms;

namespace Agilent.SA.Utility.Graph.DrawEngine
{
    public class Map
    {
    }

    public interface IDataScan
    {
    }

    public interface ITraceAbove
    {
    }

    /// <summary>
    /// Raised when the markers have been painted, with the chart's graphics.
    /// </summary>
    public delegate void DrawAfterMarkerEventHandler(object sender, PaintEventArgs e);
}
