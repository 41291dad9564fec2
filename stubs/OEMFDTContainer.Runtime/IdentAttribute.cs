// Stand-in for the FDT container runtime's identification attribute: a value that matches another attribute's value ignoring case.
using System;

namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// An identification value of a device or DTM device type.
    /// </summary>
    public class IdentAttribute
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets whether the other attribute's value equals this value, ignoring case.
        /// </summary>
        /// <param name="attribute">The other attribute.</param>
        /// <returns><c>true</c> on a match.</returns>
        public virtual bool Match(IdentAttribute attribute)
        {
            return attribute != null && string.Equals(this.Value, attribute.Value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Returns the value, which is what callers format and compare.</summary>
        public override string ToString()
        {
            return this.Value;
        }
    }
}
