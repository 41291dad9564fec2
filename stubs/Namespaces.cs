// Stands in for namespaces of outside libraries that the files import but whose types are not used here.
// Compiled into the main assembly, since an empty namespace of a referenced assembly does not exist there.
namespace Fdt.ClrExtension.Interfaces
{
}

namespace Fdt.Datatypes
{
}

namespace Fdt.Deployment
{
}

namespace Fdt.DevDataTypes
{
}

namespace Fdt.Dtm.Functions
{
}

namespace Fdt.InteractionManager
{
}

namespace Fdt.InteractionManager.Data
{
}

namespace Fdt.Interfaces
{
}

namespace NodeRuntime
{
}

namespace OEMFDTContainer
{
}

namespace OEMIF.Runtime
{
}
