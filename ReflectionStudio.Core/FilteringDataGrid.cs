using System.Windows.Controls;

namespace Labs.Filtering
{
    /// <summary>
    /// The grid of the screens.
    /// </summary>
    public class FilteringDataGrid : DataGrid
    {
    }
}
