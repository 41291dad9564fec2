// Stand-in for the FDT container runtime's protocol specific identification value: a named value that matches by value (ignoring case unless asked) or, when it has regular expressions, by them.
using System;

namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// A named, protocol specific identification value.
    /// </summary>
    public class CustomIdentValue : SimpleIdentAttribute
    {
        private readonly bool caseSensitive;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentValue"/> class that matches ignoring case.
        /// </summary>
        /// <param name="protocolSpecificName">The protocol specific name.</param>
        /// <param name="value">The value.</param>
        /// <param name="name">The name.</param>
        public CustomIdentValue(string protocolSpecificName, string value, string name)
            : this(protocolSpecificName, value, name, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentValue"/> class.
        /// </summary>
        /// <param name="protocolSpecificName">The protocol specific name.</param>
        /// <param name="value">The value.</param>
        /// <param name="name">The name.</param>
        /// <param name="caseSensitive">Whether values are compared case-sensitively.</param>
        public CustomIdentValue(string protocolSpecificName, string value, string name, bool caseSensitive)
        {
            this.ProtocolSpecificName = protocolSpecificName;
            this.Value = value;
            this.Name = name;
            this.caseSensitive = caseSensitive;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the regular expressions the value may be given as.
        /// </summary>
        public RegExpIdentAttribute RegexAttributes { get; } = new RegExpIdentAttribute();

        /// <summary>
        /// Gets whether the value is given as regular expressions.
        /// </summary>
        /// <returns><c>true</c> if there are regular expressions.</returns>
        public bool HasRegexpAttributes()
        {
            return this.RegexAttributes.RegularExpressions.Count > 0;
        }

        /// <summary>
        /// Gets whether the other attribute matches: by the regular expressions if there are any,
        /// otherwise by equal values.
        /// </summary>
        /// <param name="attribute">The other attribute.</param>
        /// <returns><c>true</c> on a match.</returns>
        public override bool Match(IdentAttribute attribute)
        {
            if (attribute == null)
            {
                return false;
            }

            if (this.HasRegexpAttributes())
            {
                return this.RegexAttributes.Match(attribute);
            }

            return string.Equals(this.Value, attribute.Value, this.caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }
    }
}
