// Stand-in for the FDT 1.2 frame interface that opens and closes DTM user interfaces.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame interface that opens and closes DTM user interfaces.
    /// </summary>
    public interface IFdtActiveX
    {
        /// <summary>Called by a DTM: CloseActiveXControlRequest.</summary>
        bool CloseActiveXControlRequest(string invokeId);

        /// <summary>Called by a DTM: OpenActiveXControlRequest.</summary>
        bool OpenActiveXControlRequest(string systemTag, string functionCall);
    }
}
