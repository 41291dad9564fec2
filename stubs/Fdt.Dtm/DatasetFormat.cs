// Stand-in for the FDT 2 data set format (Fdt.Dtm.DatasetFormat).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 data set format.</summary>
    public class DatasetFormat
    {
    }
}
