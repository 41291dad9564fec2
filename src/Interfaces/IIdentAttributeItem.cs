namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// An identification value.
    /// </summary>
    [CLSCompliant(false)]
    public interface IIdentAttributeItem
    {
        /// <summary>
        /// Gets a value indicating whether the ident attribute has RegExp attributes.
        /// </summary>
        bool HasRegExpAttributes { get; }


        /// <summary>
        /// Gets the name of the ident attribute.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the specific name of the ident attribute.
        /// </summary>
        ITranslatableString ProtocolSpecificName { get; set; }

        /// <summary>
        /// Gets the regular expressions currently stored in the IdentAttribute.
        /// </summary>
        ReadOnlyCollection<string> RegularExpressions { get; }

        /// <summary>
        /// Gets the FDT Runtime IdentAttribute.
        /// </summary>
        IdentAttribute RuntimeFrameIdentAttribute { get; }

        /// <summary>
        /// Gets or sets the value of the ident attribute.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Matches a <see cref="IIdentAttributeItem"/> to the current <see cref="RuntimeFrameIdentAttribute"/>.
        /// </summary>
        /// <param name="attributeItem">
        /// The <see cref="IIdentAttributeItem"/> to be matched.
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if the specified <see cref="IIdentAttributeItem"/> is matching the <see cref="RuntimeFrameIdentAttribute"/>, otherwise <b>false</b>.
        /// </returns>
        bool Match(IIdentAttributeItem attributeItem);
    }
}
