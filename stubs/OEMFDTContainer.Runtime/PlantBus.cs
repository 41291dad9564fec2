// Part of the stand-in for the FDT container runtime: a bus of the plant file, reached through a
// channel of a communication or gateway DTM type.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// A bus: <c>&lt;Bus DtmType="guid" Channel="channel id" Protocol="guid" Name=""&gt;</c> holding
    /// <c>&lt;Device&gt;</c> elements (see <see cref="PlantDevice"/>).
    /// </summary>
    internal class PlantBus
    {
        public PlantBus(XElement element)
        {
            this.DtmTypeId = Guid.Parse((string)element.Attribute("DtmType"));
            this.ChannelId = (string)element.Attribute("Channel");
            this.ProtocolId = Guid.Parse((string)element.Attribute("Protocol"));
            this.Name = (string)element.Attribute("Name") ?? this.ChannelId;
            this.Devices = element.Elements("Device").Select(device => new PlantDevice(device)).ToList();
        }

        public Guid DtmTypeId { get; private set; }

        public string ChannelId { get; private set; }

        public Guid ProtocolId { get; private set; }

        public string Name { get; private set; }

        public IList<PlantDevice> Devices { get; private set; }

        /// <summary>Returns the device at an address (compared as numbers where both are numbers), or null.</summary>
        public PlantDevice FindDevice(string address)
        {
            return this.Devices.FirstOrDefault(device => PlantDevice.SameAddress(device.Address, address));
        }
    }
}
