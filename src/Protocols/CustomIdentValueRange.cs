using System;
using System.Globalization;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Class representing a user defined range for an ident value.
    /// </summary>
    [CLSCompliant(false)]
    public class CustomIdentValueRange : CustomIdentValue
    {
        /// <summary>
        /// The maximum range value.
        /// </summary>
        private readonly string maxValue;

        /// <summary>
        /// The minimum range value.
        /// </summary>
        private readonly string minValue;

        /// <summary>
        /// Indicates whether the range bounds are compared case sensitive.
        /// </summary>
        private readonly bool compareCaseSensitive;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentValueRange" /> class.
        /// </summary>
        /// <param name="protocolSpecificName">Name of the protocol specific.</param>
        /// <param name="minValue">The value of the min value range.</param>
        /// <param name="maxValue">The value of the max value range.</param>
        /// <param name="name">The name of the user defined range.</param>
        public CustomIdentValueRange(string protocolSpecificName, string minValue, string maxValue, string name)
            : base(protocolSpecificName, string.Format(CultureInfo.InvariantCulture, Properties.Resources.CustomIdentValueRangeTemplate, minValue ?? string.Empty, maxValue ?? string.Empty), name)
        {
            // Bounds are kept as given, so either may stay null. Only the display string passed to
            // the base replaces null with empty. Match treats a null bound as an open side of the
            // range.
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentValueRange" /> class.
        /// </summary>
        /// <param name="protocolSpecificName">Name of the protocol specific.</param>
        /// <param name="minValue">The value of the min value range.</param>
        /// <param name="maxValue">The value of the max value range.</param>
        /// <param name="name">The name of the user defined range.</param>
        /// <param name="compareCaseSensitive">Indicates whether to compare case sensitive or not.</param>
        public CustomIdentValueRange(string protocolSpecificName, string minValue, string maxValue, string name, bool compareCaseSensitive)
            : base(protocolSpecificName, string.Format(CultureInfo.InvariantCulture, Properties.Resources.CustomIdentValueRangeTemplate, minValue ?? string.Empty, maxValue ?? string.Empty), name, compareCaseSensitive)
        {
            this.compareCaseSensitive = compareCaseSensitive;
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        /// <summary>
        /// Generates an ident value using the given value converter.
        /// </summary>
        /// <param name="valueConverter">The value converter.</param>
        /// <returns>The generated ident value.</returns>
        /// <exception cref="System.ArgumentNullException">If valueConverter is null.</exception>
        public string GenerateValue(IValueConverterString valueConverter)
        {
            if (valueConverter == null)
            {
                throw new ArgumentNullException("valueConverter");
            }

            // A null bound is passed to the converter as an empty string, never as null.
            return string.Format(CultureInfo.InvariantCulture, Properties.Resources.CustomIdentValueRangeTemplate, valueConverter.ConvertValue(this.minValue ?? string.Empty), valueConverter.ConvertValue(this.maxValue ?? string.Empty));
        }

        /// <summary>
        /// Checks if the given attribute is in this value range or not.
        /// </summary>
        /// <param name="attribute">The attribute to check.</param>
        /// <returns><c>true</c> if the given attribute is in this ident value range.</returns>
        /// <exception cref="System.ArgumentNullException">If attribute is null.</exception>
        public override bool Match(IdentAttribute attribute)
        {
            if (attribute == null)
            {
                throw new ArgumentNullException("attribute");
            }

            // Comparison is ordinal, ignores case unless case sensitive comparison was requested,
            // and is not numeric. With minimum "10", the value
            // "9" still passes because '9' sorts after '1'. Equal values compare as 0, so both
            // bounds are inclusive.
            StringComparison comparison = this.compareCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (this.minValue != null)
            {
                // A null attribute value sorts below every string, so it fails whenever a minimum
                // is set.
                if (string.Compare(this.minValue, attribute.Value, comparison) > 0)
                {
                    return false;
                }
            }

            // A null maximum leaves the upper side open. With both bounds null, every attribute
            // matches.
            if (this.maxValue != null)
            {
                if (string.Compare(this.maxValue, attribute.Value, comparison) < 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
