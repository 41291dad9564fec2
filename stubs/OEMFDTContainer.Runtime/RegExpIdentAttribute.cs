// Stand-in for the FDT container runtime's identification value given by regular expressions (OEMFDTContainer.Runtime.RegExpIdentAttribute).
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;

    /// <summary>The FDT container runtime's identification value given by regular expressions.</summary>
    public class RegExpIdentAttribute : IdentAttribute
    {
        /// <summary>Gets the regular expressions.</summary>
        public IList<string> RegularExpressions { get; } = new List<string>();
    }
}
