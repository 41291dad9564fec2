using OEMFDTContainer.Runtime;
using System.Collections.ObjectModel;
using System;
namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An identification attribute that can be matched with another.
    /// </summary>
    public interface IIdentAttributeItem
    {
        /// <summary>
        /// Tells whether this attribute matches another.
        /// </summary>
        /// <param name="itemToCheck">The other attribute.</param>
        /// <returns><c>true</c> on a match.</returns>
        bool Match(IIdentAttributeItem itemToCheck);

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Gets or sets the protocol specific name.
        /// </summary>
        ITranslatableString ProtocolSpecificName { get; set; }

        /// <summary>
        /// Gets whether the value is given as regular expressions.
        /// </summary>
        bool HasRegExpAttributes { get; }

        /// <summary>
        /// Gets the regular expressions, or <c>null</c>.
        /// </summary>
        ReadOnlyCollection<string> RegularExpressions { get; }

        /// <summary>
        /// Gets the runtime attribute.
        /// </summary>
        IdentAttribute RuntimeFrameIdentAttribute { get; }
    }
}
