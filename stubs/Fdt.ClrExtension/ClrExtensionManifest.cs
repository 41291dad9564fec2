// Stand-in for the manifest of an FDT 2 CLR extension (Fdt.ClrExtension.ClrExtensionManifest); only named as a type by the frame.
namespace Fdt.ClrExtension
{
    /// <summary>
    /// The manifest of an FDT 2 CLR extension.
    /// </summary>
    public class ClrExtensionManifest
    {
    }
}
