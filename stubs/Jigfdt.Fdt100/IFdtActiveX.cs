// Stand-in for the FDT 1.2 container interface for DTM user interfaces (Jigfdt.Fdt100.IFdtActiveX).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 container interface for DTM user interfaces.
    /// </summary>
    public interface IFdtActiveX
    {
        /// <summary>CloseActiveXControlRequest.</summary>
        bool CloseActiveXControlRequest(string invokeId);

        /// <summary>OpenActiveXControlRequest.</summary>
        bool OpenActiveXControlRequest(string systemTag, string functionCall);
    }
}
