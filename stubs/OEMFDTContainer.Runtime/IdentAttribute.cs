// Stand-in for the FDT container runtime's identification value (OEMFDTContainer.Runtime.IdentAttribute).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's identification value.</summary>
    public class IdentAttribute
    {
        /// <summary>Gets or sets the value.</summary>
        public string Value { get; set; }

        /// <summary>Tells whether another value matches this one.</summary>
        /// <param name="identAttribute">The other value.</param>
        /// <returns>True when both values are equal.</returns>
        public virtual bool Match(IdentAttribute identAttribute)
        {
            return identAttribute != null && string.Equals(this.Value, identAttribute.Value, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
