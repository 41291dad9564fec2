// Part of the stand-in for the FDT container runtime: the proxy of an open FDT 1.2 DTM, which adds the
// FDT 1.2 part (IFDT12xDTMProxy): bus address, DTM parameter XML and the report with a style sheet.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Xsl;
    using OEMFDTContainer.Runtime.Xml;

    /// <summary>
    /// An open FDT 1.2 DTM of the runtime stand-in.
    /// </summary>
    internal class RuntimeFdt12xDtmProxy : RuntimeDtmProxy, IFDT12xDTMProxy
    {
        public RuntimeFdt12xDtmProxy(RuntimeDtmListItem item)
            : base(item)
        {
        }

        public BusAddress[] BusAddress
        {
            get
            {
                global::Fdt.BusCategory protocol = this.Item.DtmType.RequiredProtocols.FirstOrDefault();
                return string.IsNullOrEmpty(this.Item.BusAddress) ? new BusAddress[0] : new[] { new BusAddress(protocol == null ? null : (object)protocol.ProtocolId, this.Item.BusAddress) };
            }
        }

        /// <summary>
        /// Gets or sets the DTM's data as XML: <c>&lt;DtmData Tag="" Address=""&gt;&lt;Parameter Name="" Value=""/&gt;…</c>.
        /// Setting changes the DTM's data, not the device; attributes left out stay as they were.
        /// </summary>
        public DTMParameterXml DTMParameters
        {
            get
            {
                return new DTMParameterXml(this.Item.DataXml().ToString());
            }

            set
            {
                XElement element = XElement.Parse(value.FdtXml);
                this.Item.TAG = (string)element.Attribute("Tag") ?? this.Item.TAG;
                this.Item.BusAddress = (string)element.Attribute("Address") ?? this.Item.BusAddress;
                List<XElement> parameters = element.Descendants("Parameter").ToList();
                if (parameters.Count > 0)
                {
                    this.Item.Parameters.Clear();
                    foreach (XElement parameter in parameters)
                    {
                        this.Item.Parameters[(string)parameter.Attribute("Name")] = (string)parameter.Attribute("Value") ?? string.Empty;
                    }
                }

                this.Item.SaveAttributes();
                this.Events.OnDTMParameterChanged(this, this.DTMID);
            }
        }

        public bool HasProcessChannels
        {
            get { return false; }
        }

        public IList<IProcessChannelProxy> ProcessChannels
        {
            get { return new List<IProcessChannelProxy>(); }
        }

        public void SetBusAddress(bool validate, BusAddress busAddress)
        {
            string address = busAddress == null ? null : busAddress.BusAddressString;
            if (validate && string.IsNullOrWhiteSpace(address))
            {
                throw new Exceptions.RuntimeFrameException("The bus address is empty.");
            }

            this.Item.BusAddress = address ?? string.Empty;
            this.Item.SaveAttributes();
            this.Events.OnDTMParameterChanged(this, this.DTMID);
        }

        /// <summary>Writes a report's XML transformed by the style sheet (XSL text) into the folder; untransformed without one.</summary>
        public string GetReport(int reportId, Uri directoryPath, string styleSheet)
        {
            if (string.IsNullOrEmpty(styleSheet))
            {
                return this.GetReport(reportId, directoryPath);
            }

            XElement report = this.ReportXml(reportId);
            XslCompiledTransform transform = new XslCompiledTransform();
            using (XmlReader reader = XmlReader.Create(new StringReader(styleSheet)))
            {
                transform.Load(reader);
            }

            string path = this.ReportPath(reportId, directoryPath);
            using (XmlWriter writer = XmlWriter.Create(path, transform.OutputSettings))
            {
                transform.Transform(report.CreateReader(), writer);
            }

            return path;
        }
    }
}
