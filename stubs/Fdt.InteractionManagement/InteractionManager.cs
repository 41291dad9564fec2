// Stand-in for the FDT 2 interaction manager (Fdt.InteractionManagement.InteractionManager); only named as a type by the frame.
namespace Fdt.InteractionManagement
{
    /// <summary>
    /// The FDT 2 interaction manager.
    /// </summary>
    public class InteractionManager
    {
    }
}
