using System;
using System.Collections.ObjectModel;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An identification value (of a device or a DTM device type) over a runtime identification attribute; <c>ToString()</c> gives the value.
    /// </summary>
    [CLSCompliant(false)]
    public interface IIdentAttributeItem
    {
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

        /// <summary>
        /// Gets whether the other attribute matches this one (either way round).
        /// </summary>
        bool Match(IIdentAttributeItem attributeItem);
    }
}
