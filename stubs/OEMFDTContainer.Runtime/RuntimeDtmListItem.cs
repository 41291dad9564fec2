// Part of the stand-in for the FDT container runtime: a DTM of a project (IDTMListItem), i.e. one
// simulated DTM instance: its type, tag, bus address, parameter values and online state. Type, tag
// and address are kept in the DTM record's custom attributes, the parameter values in the record's
// instance data.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// A DTM of a project of the runtime stand-in.
    /// </summary>
    internal class RuntimeDtmListItem : IDTMListItem
    {
        /// <summary>The key of the instance data record holding the DTM's data.</summary>
        public const string DataKey = "DtmData";

        private RuntimeDtmProxy proxy;

        public RuntimeDtmListItem(RuntimeFrameProject project, IDTMRecord2 record, PlantDtmType dtmType)
        {
            this.Project = project;
            this.Record = record;
            this.DtmType = dtmType;
            this.DTMTypeInfo = project.RuntimeFrame.CreateTypeInfoProvider(dtmType);
        }

        public RuntimeFrameProject Project { get; private set; }

        public IDTMRecord2 Record { get; private set; }

        public PlantDtmType DtmType { get; private set; }

        public string DTMID
        {
            get { return this.Record.DTMID; }
        }

        public string TAG { get; set; }

        /// <summary>Gets or sets the bus address on the parent's bus.</summary>
        public string BusAddress { get; set; }

        /// <summary>Gets the parameter values of the DTM's data by name.</summary>
        public IDictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        /// <summary>Gets or sets a value indicating whether the DTM is online with its device.</summary>
        public bool IsOnline { get; set; }

        public TypeInfoProvider DTMTypeInfo { get; private set; }

        public Icon DeviceIcon
        {
            get { return null; }
        }

        /// <summary>Reads a DTM from its record; null when its type is not installed.</summary>
        public static RuntimeDtmListItem FromRecord(RuntimeFrameProject project, IDTMRecord2 record)
        {
            string attributes = record.LoadCustomAttributes();
            if (string.IsNullOrEmpty(attributes))
            {
                return null;
            }

            XElement element = XElement.Parse(attributes);
            PlantDtmType dtmType = project.RuntimeFrame.FindDtmType(Guid.Parse((string)element.Attribute("Type")));
            if (dtmType == null)
            {
                project.RuntimeFrame.Log(LogEventTypeEnum.Warning, "The DTM type of DTM " + record.DTMID + " is not installed.");
                return null;
            }

            RuntimeDtmListItem item = new RuntimeDtmListItem(project, record, dtmType) { TAG = (string)element.Attribute("Tag") ?? string.Empty, BusAddress = (string)element.Attribute("Address") ?? string.Empty };
            item.LoadData();
            return item;
        }

        public IDTMProxy OpenDTM()
        {
            if (this.proxy == null || this.proxy.IsDisposed)
            {
                this.proxy = this.DtmType.IsFdt2 ? new RuntimeDtmProxy(this) : new RuntimeFdt12xDtmProxy(this);
            }

            return this.proxy;
        }

        public string GetDeviceAddressAsString(Guid protocolId)
        {
            return this.BusAddress;
        }

        /// <summary>Closes the DTM: disposes its open proxy.</summary>
        public void Close()
        {
            if (this.proxy != null)
            {
                this.proxy.Dispose();
                this.proxy = null;
            }

            this.IsOnline = false;
        }

        /// <summary>Writes type, tag and address into the DTM record.</summary>
        public void SaveAttributes()
        {
            // Like a DTM that stores its data only when it changed: an unchanged DTM leaves the project clean.
            XElement element = new XElement("Dtm", new XAttribute("Type", this.DtmType.Id), new XAttribute("Tag", this.TAG ?? string.Empty), new XAttribute("Address", this.BusAddress ?? string.Empty));
            if (this.Record.LoadCustomAttributes() != element.ToString())
            {
                this.Record.SaveCustomAttributes(element.ToString());
            }
        }

        /// <summary>Writes the DTM's data (tag, address, parameter values) into the record's instance data.</summary>
        public void SaveData()
        {
            this.SaveAttributes();
            IDTMInstanceData instanceData = this.Record.InstanceData;
            if (instanceData == null)
            {
                return;
            }

            IDTMInstanceDataRecord dataRecord = instanceData[DataKey];
            byte[] data = Encoding.UTF8.GetBytes(this.DataXml().ToString());
            if (dataRecord != null && dataRecord.ReadData() != null && dataRecord.ReadData().SequenceEqual(data))
            {
                return;
            }

            dataRecord = dataRecord ?? instanceData.AddRecord(DataKey);
            dataRecord.Descriptor = this.DtmType.Name;
            dataRecord.WriteData(data);
        }

        /// <summary>Reads the DTM's data from the record's instance data, if it was saved.</summary>
        public void LoadData()
        {
            IDTMInstanceData instanceData = this.Record.InstanceData;
            IDTMInstanceDataRecord dataRecord = instanceData == null ? null : instanceData[DataKey];
            byte[] data = dataRecord == null ? null : dataRecord.ReadData();
            if (data == null || data.Length == 0)
            {
                return;
            }

            XElement element = XElement.Parse(Encoding.UTF8.GetString(data));
            this.TAG = (string)element.Attribute("Tag") ?? this.TAG;
            this.BusAddress = (string)element.Attribute("Address") ?? this.BusAddress;
            this.Parameters.Clear();
            foreach (XElement parameter in element.Elements("Parameter"))
            {
                this.Parameters[(string)parameter.Attribute("Name")] = (string)parameter.Attribute("Value");
            }
        }

        /// <summary>Returns the DTM's data as XML: <c>&lt;DtmData Tag Address&gt;&lt;Parameter Name Value/&gt;…</c>.</summary>
        public XElement DataXml()
        {
            return new XElement(
                "DtmData",
                new XAttribute("Tag", this.TAG ?? string.Empty),
                new XAttribute("Address", this.BusAddress ?? string.Empty),
                this.Parameters.OrderBy(pair => pair.Key).Select(pair => new XElement("Parameter", new XAttribute("Name", pair.Key), new XAttribute("Value", pair.Value ?? string.Empty))));
        }
    }
}
