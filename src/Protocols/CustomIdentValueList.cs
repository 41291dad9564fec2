using System;
using System.Collections.Generic;
using System.Text;
using OEMFDTContainer.Runtime;
using OEMIF.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Implementation of the OEM Customer Identification class to construct CustomIdent values build from a list of values.
    /// An integer attribute means super set of a required string attribute.
    /// </summary>
    [CLSCompliant(false)]
    public class CustomIdentValueList : CustomIdentValue
    {
        /// <summary>
        /// Flag for case sensitive compare.
        /// </summary>
        private readonly bool compareCaseSensitive;

        /// <summary>
        /// List of the values of the CustomIdent object.
        /// </summary>
        private readonly List<string> valueList = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentValueList"/> class.
        /// </summary>
        /// <param name="protocolSpecificName">Technical name of the CustomIdent attribute defined by the protocol service.</param>
        /// <param name="name">Display name of the CustomIdent attribute.</param>
        public CustomIdentValueList(string protocolSpecificName, string name)
            : base(protocolSpecificName, Properties.Resources.CustomIdentValueListEmpty, name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentValueList"/> class.
        /// </summary>
        /// <param name="protocolSpecificName">Technical name of the CustomIdent attribute defined by the protocol service.</param>
        /// <param name="name">Display name of the CustomIdent attribute.</param>
        /// <param name="compareCaseSensitive">Flag for case sensitive compare.</param>
        public CustomIdentValueList(string protocolSpecificName, string name, bool compareCaseSensitive)
            : base(protocolSpecificName, Properties.Resources.CustomIdentValueListEmpty, name, compareCaseSensitive)
        {
            // This same flag is also passed to the base class, and Match uses it to choose between
            // an ordinal or an ordinal ignore-case comparison.
            this.compareCaseSensitive = compareCaseSensitive;
        }

        /// <summary>
        /// Add a string to the list.
        /// </summary>
        /// <param name="value">The value to add.</param>
        public void AddValue(string value)
        {
            // The displayed value is rebuilt after every change, so the base Value always reflects
            // the current list.
            this.valueList.Add(value);
            this.UpdateValue();
        }

        /// <summary>
        /// Clears the value list.
        /// </summary>
        public void ClearList()
        {
            this.valueList.Clear();
            this.UpdateValue();
        }

        /// <summary>
        /// Generate a list formatted string from the list of values.
        /// </summary>
        /// <param name="valueConverter">The converter to convert the string element values.</param>
        /// <returns>List formatted string.</returns>
        public string GenerateValue(IValueConverterString valueConverter)
        {
            if (valueConverter == null)
            {
                throw new ArgumentNullException("valueConverter");
            }

            var valueListString = new StringBuilder();
            bool isFirst = true;
            // An empty list gives just the open and close tags. Separators appear only between
            // elements. For example, values a and b give open tag, a, separator, b, close tag.
            valueListString.Append(Properties.Resources.CustomIdentValueListOpenTag);

            foreach (string value in this.valueList)
            {
                if (!isFirst)
                {
                    valueListString.Append(Properties.Resources.CustomIdentValueListSeparator);
                }

                valueListString.Append(valueConverter.ConvertValue(value));
                isFirst = false;
            }

            valueListString.Append(Properties.Resources.CustomIdentValueListCloseTag);
            return valueListString.ToString();
        }

        /// <summary>
        /// Determine if the passed IdentAttribute is contained inside the value list of the CustomIdent object.
        /// </summary>
        /// <param name="attribute">IdentAttribute that is compared against the list of values.</param>
        /// <returns>True if the IdentAttribute value is contained in the list else false.</returns>
        public override bool Match(IdentAttribute attribute)
        {
            if (attribute == null)
            {
                throw new ArgumentNullException("attribute");
            }

            // An empty list never matches. Null list entries only match a null attribute value.
            foreach (string value in this.valueList)
            {
                if (string.Compare(value, attribute.Value, this.compareCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method to generate the string value after an update occured.
        /// </summary>
        private void UpdateValue()
        {
            // A pass-through converter is used, so the stored value shows the raw strings
            // unchanged.
            base.Value = this.GenerateValue(new ValueConverterPassThrough());
        }
    }
}
