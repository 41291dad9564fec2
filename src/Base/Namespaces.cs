// Namespaces of the module that are only named in using directives.
namespace LANLAVAN.BRAMENO.DefaultWrapper
{
}

namespace LANLAVAN.BRAMENO.Fdt.Datatypes
{
}

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext.DataSet
{
}

namespace LANLAVAN.BRAMENO.Fdt.UI
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interaction
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.Dtm
{
}

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
}

namespace LANLAVAN.BRAMENO.Fdt.Extensions
{
}

namespace LANLAVAN.BRAMENO.Fdt.ProgressTasks
{
}

namespace LANLAVAN.BRAMENO.Fdt.UI.Wpf
{
}

namespace LANLAVAN.BRAMENO.Controls.Dialogs
{
}

namespace LANLAVAN.BRAMENO.I18N
{
}

namespace LANLAVAN.BRAMENO.IO
{
}

namespace LANLAVAN.BRAMENO.ReportErrors
{
}

namespace LANLAVAN.BRAMENO.Fdt.DataHolders
{
}

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper.Dtm
{
}

namespace LANLAVAN.BRAMENO.Fdt.InteractionManagers
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.DataHolders
{
}

namespace LANLAVAN.BRAMENO.Fdt.Print
{
}
