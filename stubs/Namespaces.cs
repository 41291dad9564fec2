// Stand-in for outside namespaces that the main code only names in using directives.
namespace OEMFDTContainer
{
}

namespace OEMIF.Runtime
{
}

namespace NodeRuntime
{
}

namespace Fdt.Datatypes
{
}

namespace Fdt.Interfaces
{
}

namespace Fdt.InteractionManager
{
}

namespace Fdt.ClrExtension.Interfaces
{
}

namespace Fdt.DevDataTypes
{
}
