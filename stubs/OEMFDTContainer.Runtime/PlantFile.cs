// Part of the stand-in for the FDT container runtime: the plant file, which stands in for the DTMs
// installed on the machine and the buses and devices the DTMs would talk to.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The plant file: installed DTM types and buses with their devices.
    /// </summary>
    /// <remarks>
    /// Format: <c>&lt;Plant&gt;</c> holding <c>&lt;DtmType&gt;</c> elements (see <see cref="PlantDtmType"/>)
    /// and <c>&lt;Bus&gt;</c> elements (see <see cref="PlantBus"/>).
    /// </remarks>
    internal class PlantFile
    {
        /// <summary>The file name of the default plant file next to the stand-in assembly.</summary>
        public const string DefaultFileName = "plant.xml";

        private PlantFile(XElement root)
        {
            this.DtmTypes = root.Elements("DtmType").Select(element => new PlantDtmType(element)).ToList();
            this.Buses = root.Elements("Bus").Select(element => new PlantBus(element)).ToList();
        }

        /// <summary>Gets the installed DTM types.</summary>
        public IList<PlantDtmType> DtmTypes { get; private set; }

        /// <summary>Gets the buses.</summary>
        public IList<PlantBus> Buses { get; private set; }

        /// <summary>Gets the path of the default plant file.</summary>
        public static string DefaultPath
        {
            // The code base, not the location: test runners load a shadow copy without the plant file next to it.
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(PlantFile).Assembly.CodeBase).LocalPath), DefaultFileName); }
        }

        /// <summary>Reads a plant file; null or empty reads the default one.</summary>
        public static PlantFile Load(string path)
        {
            return new PlantFile(XDocument.Load(string.IsNullOrEmpty(path) ? DefaultPath : path).Root);
        }

        /// <summary>Reads DTM types from their XML, e.g. from the stored catalog.</summary>
        public static IList<PlantDtmType> ParseDtmTypes(string xml)
        {
            return new PlantFile(XElement.Parse(xml)).DtmTypes;
        }

        /// <summary>Writes DTM types as XML, e.g. for the stored catalog.</summary>
        public static string WriteDtmTypes(IEnumerable<PlantDtmType> dtmTypes)
        {
            return new XElement("Plant", dtmTypes.Select(dtmType => dtmType.Element)).ToString();
        }

        /// <summary>Returns the bus behind a channel of a DTM type, or null.</summary>
        public PlantBus FindBus(Guid dtmTypeId, string channelId)
        {
            return this.Buses.FirstOrDefault(bus => bus.DtmTypeId == dtmTypeId && bus.ChannelId == channelId);
        }
    }
}
