// Namespaces of the module that are only named in using directives.
namespace LANLAVAN.BRAMENO.Base
{
}

namespace LANLAVAN.BRAMENO.Base.Exceptions
{
}

namespace LANLAVAN.BRAMENO.Controls.Dialogs
{
}

namespace LANLAVAN.BRAMENO.DefaultWrapper
{
}

namespace LANLAVAN.BRAMENO.DeviceLibrary
{
}

namespace LANLAVAN.BRAMENO.DeviceType
{
}

namespace LANLAVAN.BRAMENO.Enums
{
}

namespace LANLAVAN.BRAMENO.Fdt.Common
{
}

namespace LANLAVAN.BRAMENO.Fdt.DataHolders
{
}

namespace LANLAVAN.BRAMENO.Fdt.Datatypes
{
}

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext.DataSet
{
}

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper.Dtm
{
}

namespace LANLAVAN.BRAMENO.Fdt.DevicePC
{
}

namespace LANLAVAN.BRAMENO.Fdt.Extensions
{
}

namespace LANLAVAN.BRAMENO.Fdt.Ident
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interaction
{
}

namespace LANLAVAN.BRAMENO.Fdt.InteractionManagers
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.DataHolders
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.Dtm
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.Print
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.Runtime
{
}

namespace LANLAVAN.BRAMENO.Fdt.Plugin.Hart
{
}

namespace LANLAVAN.BRAMENO.Fdt.Print
{
}

namespace LANLAVAN.BRAMENO.Fdt.ProgressTasks
{
}

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
}

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanResults
{
}

namespace LANLAVAN.BRAMENO.Fdt.UI
{
}

namespace LANLAVAN.BRAMENO.Fdt.UI.Wpf
{
}

namespace LANLAVAN.BRAMENO.Fdt.UIWrapper
{
}

namespace LANLAVAN.BRAMENO.I18N
{
}

namespace LANLAVAN.BRAMENO.IO
{
}

namespace LANLAVAN.BRAMENO.Interfaces
{
}

namespace LANLAVAN.BRAMENO.OfflineSimulation
{
}

namespace LANLAVAN.BRAMENO.ReportErrors
{
}

namespace LANLAVAN.BRAMENO.RuntimeFrame.Exceptions
{
}

namespace LANLAVAN.BRAMENO.RuntimeFrame.FdtInterfaces
{
}

namespace LANLAVAN.BRAMENO.Utilities.Logging
{
}
