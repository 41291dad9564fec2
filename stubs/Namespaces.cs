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

namespace Fdt.Dtm.Services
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

namespace Fdt.Memory.Generic.Data
{
}

namespace Fdt.OEMFDTContainer.Wrapper
{
}

namespace Fdt.OEMFDTContainer.Wrapper.Generic
{
}
