// Namespaces of the project that the files import but that hold no type here.

namespace LANLAVAN.BRAMENO.Base
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces
{
}

namespace LANLAVAN.BRAMENO.Fdt.Interfaces.Print
{
}
