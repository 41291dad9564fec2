// Stand-in for the FDT container runtime's identification attribute given as regular expressions; an attribute matches when its whole value matches one of them.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// An identification value given as regular expressions.
    /// </summary>
    public class RegExpIdentAttribute : IdentAttribute
    {
        /// <summary>
        /// Gets the regular expressions.
        /// </summary>
        public List<string> RegularExpressions { get; } = new List<string>();

        /// <summary>
        /// Gets whether the other attribute's whole value matches one of the regular expressions.
        /// </summary>
        /// <param name="attribute">The other attribute.</param>
        /// <returns><c>true</c> on a match.</returns>
        public override bool Match(IdentAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
            {
                return false;
            }

            return this.RegularExpressions.Any(expression => Regex.IsMatch(attribute.Value, "^(?:" + expression + ")$", RegexOptions.IgnoreCase));
        }
    }
}
