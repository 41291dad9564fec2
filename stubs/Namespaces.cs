// Stands in for namespaces of outside libraries that the files import but whose types are not used here.
// Compiled into the main assembly, since an empty namespace of a referenced assembly does not exist there.
namespace Fdt.ClrExtension.Interfaces
{
}

namespace Fdt.Datatypes
{
}

namespace Fdt.Datatypes.Base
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

namespace Fdt.Dtm.Services
{
}

namespace Fdt.Dtm.UI
{
}

namespace Fdt.DtmWrapper
{
}

namespace Fdt.DtmWrapper.Fdt
{
}

namespace Fdt.DtmWrapper.Interfaces
{
}

namespace Fdt.Exceptions
{
}

namespace Fdt.Helper
{
}

namespace Fdt.IASoft.Generic
{
}

namespace Fdt.IASoft.Generic.EventArguments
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

namespace Fdt.Memory.Generic.Data
{
}

namespace Fdt.OEMFDTContainer.Wrapper
{
}

namespace Fdt.OEMFDTContainer.Wrapper.Generic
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
