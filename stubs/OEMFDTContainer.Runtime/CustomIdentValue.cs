// Stand-in for the FDT container runtime's free identification value (OEMFDTContainer.Runtime.CustomIdentValue).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's free identification value.</summary>
    public class CustomIdentValue : SimpleIdentAttribute
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="protocolSpecificName">The protocol specific name.</param>
        /// <param name="value">The value.</param>
        /// <param name="name">The name.</param>
        public CustomIdentValue(string protocolSpecificName, string value, string name)
        {
            this.ProtocolSpecificName = protocolSpecificName;
            this.Value = value;
            this.Name = name;
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets the regular expressions the value may also be given by.</summary>
        public RegExpIdentAttribute RegexAttributes { get; } = new RegExpIdentAttribute();

        /// <summary>Tells whether regular expressions are given.</summary>
        /// <returns>True when there are regular expressions.</returns>
        public bool HasRegexpAttributes()
        {
            return this.RegexAttributes.RegularExpressions.Count > 0;
        }
    }
}
