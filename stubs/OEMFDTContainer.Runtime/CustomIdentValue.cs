// Stand-in for the FDT container runtime's free identification value (OEMFDTContainer.Runtime.CustomIdentValue).
namespace OEMFDTContainer.Runtime
{
    /// <summary>An identification value given by name, value and id.</summary>
    public class CustomIdentValue
    {
        /// <summary>Initializes a new instance.</summary>
        public CustomIdentValue(string name, string value, string id)
        {
            this.Name = name;
            this.Value = value;
            this.Id = id;
        }

        /// <summary>Gets the name.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the value.</summary>
        public string Value { get; private set; }

        /// <summary>Gets the id.</summary>
        public string Id { get; private set; }
    }
}
