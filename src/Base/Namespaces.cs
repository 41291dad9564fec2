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
