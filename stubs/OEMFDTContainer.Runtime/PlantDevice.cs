// Part of the stand-in for the FDT container runtime: a simulated device on a bus of the plant file.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// A device: <c>&lt;Device Address="" Tag="" SerialNumber="" Answers="true" Busy="false"&gt;</c> holding <c>&lt;Ident Name="" Value=""/&gt;</c>
    /// (identification values, named as the protocol's frames name them) and <c>&lt;Parameter Name="" Value=""/&gt;</c>.
    /// Download changes the parameters in memory only.
    /// </summary>
    internal class PlantDevice
    {
        public PlantDevice(XElement element)
        {
            this.Address = (string)element.Attribute("Address") ?? "0";
            this.Tag = (string)element.Attribute("Tag") ?? string.Empty;
            this.SerialNumber = (string)element.Attribute("SerialNumber") ?? string.Empty;
            this.Answers = (bool?)element.Attribute("Answers") ?? true;
            this.Busy = (bool?)element.Attribute("Busy") ?? false;
            this.Ident = element.Elements("Ident").ToDictionary(item => (string)item.Attribute("Name"), item => (string)item.Attribute("Value"), StringComparer.OrdinalIgnoreCase);
            this.Parameters = element.Elements("Parameter").ToDictionary(item => (string)item.Attribute("Name"), item => (string)item.Attribute("Value"));
        }

        public string Address { get; private set; }

        public string Tag { get; set; }

        public string SerialNumber { get; private set; }

        /// <summary>Gets whether the device answers online requests (Answers="false": a scan lists it, but it does not answer).</summary>
        public bool Answers { get; private set; }

        /// <summary>Gets whether the device is busy (Busy="true": it accepts a connection, but answers every request with a communication error).</summary>
        public bool Busy { get; private set; }

        public IDictionary<string, string> Ident { get; private set; }

        public IDictionary<string, string> Parameters { get; private set; }

        /// <summary>Returns an identification value, or the empty string.</summary>
        public string GetIdent(string name)
        {
            string value;
            return this.Ident.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>Tells whether two bus addresses are the same, as numbers where both are numbers.</summary>
        public static bool SameAddress(string left, string right)
        {
            long leftNumber, rightNumber;
            if (long.TryParse(left, NumberStyles.Integer, CultureInfo.InvariantCulture, out leftNumber) && long.TryParse(right, NumberStyles.Integer, CultureInfo.InvariantCulture, out rightNumber))
            {
                return leftNumber == rightNumber;
            }

            return string.Equals((left ?? string.Empty).Trim(), (right ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
