// Stand-in for the FDT 2 activation information of a function (Fdt.Dtm.Functions.IFunctionActivationInfo).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 activation information of a function.</summary>
    public interface IFunctionActivationInfo
    {
    }
}
