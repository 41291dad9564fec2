// Part of the stand-in for the FDT container runtime: the FDT 1.2 communication interface
// (IFdtCommunication) of a channel of a simulated communication or gateway DTM. It answers HART and
// PROFIBUS DP-V1 connect, transaction (HART), read and write (PROFIBUS) and disconnect requests from
// the devices on the channel's bus in the plant file, asynchronously and under the request's invoke
// id. A request to an address where no device is gets no answer at all.
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Jigfdt.Fdt100;

    /// <summary>
    /// The FDT 1.2 communication of a simulated channel.
    /// </summary>
    internal class SimulatedFdtCommunication : IFdtCommunication
    {
        private const string FdtNamespace = "x-schema:FDTDataTypesSchema.xml";

        private const string HartNamespace = "x-schema:FDTHARTCommunicationSchema.xml";

        private const string ProfibusNamespace = "x-schema:FDTProfibusDPV1CommunicationSchema.xml";

        private readonly PlantBus bus;

        private readonly Dictionary<string, Connection> connections = new Dictionary<string, Connection>();

        private int nextReference;

        public SimulatedFdtCommunication(PlantBus bus)
        {
            this.bus = bus;
        }

        private bool IsHart
        {
            get { return this.bus.ProtocolId == new System.Guid("036D1498-387B-11D4-86E1-00E0987270B9"); }
        }

        private XNamespace Namespace
        {
            get { return this.IsHart ? HartNamespace : ProfibusNamespace; }
        }

        public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string request)
        {
            XElement connect = Find(request, "ConnectRequest");
            if (connect == null)
            {
                return false;
            }

            XElement shortAddress = connect.Descendants().FirstOrDefault(element => element.Name.LocalName == "ShortAddress");
            string address = this.IsHart ? (shortAddress == null ? null : (string)shortAddress.Attribute("shortAddress")) : (string)connect.Attribute("busAddress");
            PlantDevice device = this.bus.FindDevice(address);
            if (device == null || !device.Answers)
            {
                // Nobody answers on the bus; the requester runs into its time-out.
                return true;
            }

            string reference;
            lock (this.connections)
            {
                reference = (++this.nextReference).ToString(CultureInfo.InvariantCulture);
                this.connections[reference] = new Connection { Device = device, Callback = callback, Reference = reference };
            }

            this.Answer(() => callback.OnConnectResponse(invokeId, this.Response(new XElement(this.Namespace + "ConnectResponse", new XAttribute("communicationReference", reference)))));
            return true;
        }

        public bool TransactionRequest(string invokeId, string request)
        {
            XElement root = XElement.Parse(request);
            XElement body = root.Elements().FirstOrDefault();
            Connection connection = body == null ? null : this.GetConnection((string)body.Attribute("communicationReference"));
            if (connection == null)
            {
                return false;
            }

            XElement answer;
            XElement data = body.Elements().FirstOrDefault(element => element.Name.LocalName == "CommunicationData");
            string byteArray = data == null ? null : (string)data.Attribute("byteArray");
            switch (connection.Device.Busy ? "Busy" : body.Name.LocalName)
            {
                case "Busy":
                    answer = this.Error("The device is busy", connection.Device.Tag);
                    break;
                case "DataExchangeRequest":
                    int command = int.Parse((string)body.Attribute("commandNumber"), CultureInfo.InvariantCulture);
                    string hart = HartDeviceAnswers.Answer(connection.Device, command, byteArray);
                    answer = hart == null
                        ? this.Error("Command " + command + " is not implemented", connection.Device.Tag)
                        : new XElement(this.Namespace + "DataExchangeResponse", new XAttribute("communicationReference", connection.Reference), new XAttribute("commandNumber", command), CommunicationData(hart));
                    break;
                case "ReadRequest":
                    int slot = int.Parse((string)body.Attribute("slot"), CultureInfo.InvariantCulture);
                    int index = int.Parse((string)body.Attribute("index"), CultureInfo.InvariantCulture);
                    string record = ProfibusDeviceAnswers.Read(connection.Device, slot, index, connection.SelectedImRecord);
                    answer = new XElement(this.Namespace + "ReadResponse", new XAttribute("communicationReference", connection.Reference), new XAttribute("slot", slot), new XAttribute("index", index));
                    if (record == null)
                    {
                        answer.Add(new XAttribute("errorCode", "1"));
                    }
                    else
                    {
                        answer.Add(CommunicationData(record));
                    }

                    break;
                case "WriteRequest":
                    if ((string)body.Attribute("slot") == "0" && (string)body.Attribute("index") == "255")
                    {
                        connection.SelectedImRecord = byteArray;
                    }

                    answer = new XElement(this.Namespace + "WriteResponse", new XAttribute("communicationReference", connection.Reference));
                    break;
                default:
                    return false;
            }

            string response = this.Response(answer);
            this.Answer(() => connection.Callback.OnTransactionResponse(invokeId, response));
            return true;
        }

        public bool DisconnectRequest(string invokeId, string request)
        {
            XElement body = XElement.Parse(request).Elements().FirstOrDefault();
            string reference = body == null ? null : (string)body.Attribute("communicationReference");
            Connection connection = this.GetConnection(reference);
            if (connection == null)
            {
                return false;
            }

            lock (this.connections)
            {
                this.connections.Remove(reference);
            }

            this.Answer(() => connection.Callback.OnDisconnectResponse(invokeId, this.Response(new XElement(this.Namespace + "DisconnectResponse", new XAttribute("communicationReference", reference)))));
            return true;
        }

        private static XElement Find(string request, string name)
        {
            return XElement.Parse(request).DescendantsAndSelf().FirstOrDefault(element => element.Name.LocalName == name);
        }

        private static XElement CommunicationData(string byteArray)
        {
            return new XElement(XName.Get("CommunicationData", FdtNamespace), new XAttribute("byteArray", byteArray));
        }

        private XElement Error(string message, string tag)
        {
            return new XElement(XName.Get("CommunicationError", FdtNamespace), new XAttribute("communicationError", message), new XAttribute("tag", tag ?? string.Empty));
        }

        private string Response(XElement body)
        {
            return new XDocument(new XDeclaration("1.0", null, null), new XElement(this.Namespace + "FDT", new XAttribute(XNamespace.Xmlns + "fdt", FdtNamespace), body)).ToString();
        }

        private void Answer(System.Action answer)
        {
            ThreadPool.QueueUserWorkItem(state => answer());
        }

        private Connection GetConnection(string reference)
        {
            lock (this.connections)
            {
                Connection connection;
                return reference != null && this.connections.TryGetValue(reference, out connection) ? connection : null;
            }
        }

        /// <summary>A connection to a device.</summary>
        private class Connection
        {
            public PlantDevice Device { get; set; }

            public IFdtCommunicationEvents Callback { get; set; }

            public string Reference { get; set; }

            /// <summary>Gets or sets the I&amp;M record the last write to slot 0 index 255 selected.</summary>
            public string SelectedImRecord { get; set; }
        }
    }
}
