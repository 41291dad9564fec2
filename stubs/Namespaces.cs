// Namespaces of outside code that the module only names in using directives (compiled into the main assembly, where an empty namespace counts).
namespace Fdt.Dtm.Functions
{
}

namespace Fdt.InteractionManager
{
}

namespace Fdt.Datatypes
{
}

namespace Fdt.Deployment
{
}

namespace Fdt.Interfaces
{
}

namespace Fdt.Datatypes.Base
{
}

namespace Fdt.Dtm.UI
{
}
