// Stand-in for the FDT container runtime's list of protocol specific identification values.
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// The protocol specific identification values of a device.
    /// </summary>
    public class CustomIdentAttributes
    {
        /// <summary>
        /// Gets the values.
        /// </summary>
        public List<CustomIdentValue> CustomIdentValues { get; } = new List<CustomIdentValue>();

        /// <summary>
        /// Gets whether there are values.
        /// </summary>
        public bool HasCustomAttributes
        {
            get { return this.CustomIdentValues.Count > 0; }
        }
    }
}
