// Stands in for namespaces of outside libraries that the files import but whose types are not used.
// Compiled into the main assembly too, since an empty namespace of a referenced assembly does not exist there.

namespace Fdt.Interfaces
{
}

namespace Fdt.InteractionManager.Data
{
}
