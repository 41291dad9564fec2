// Stand-in for the FDT 2 id of a DTM application (Fdt.Dtm.Functions.ApplicationId).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 id of a DTM application.</summary>
    public enum ApplicationId
    {
    }
}
