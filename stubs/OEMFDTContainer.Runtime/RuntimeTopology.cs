// Part of the stand-in for the FDT container runtime: the topology of a project (ITopology), kept in
// the project record's topology table (one record per node, its parents and their channels in the
// record's custom attributes). Adding checks that the parent's channel offers a protocol the DTM
// requires; removing checks that the DTM is offline and has no children.
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.Exceptions;

    /// <summary>
    /// The topology of a project of the runtime stand-in.
    /// </summary>
    internal class RuntimeTopology : ITopology
    {
        private readonly RuntimeFrameProject project;

        private readonly List<RuntimeTopologyNode> nodes = new List<RuntimeTopologyNode>();

        public RuntimeTopology(RuntimeFrameProject project)
        {
            this.project = project;
        }

        public TopologyEvents Events { get; } = new TopologyEvents();

        public IEnumerable<ITopologyNode> AllNodes
        {
            get { return this.nodes.Cast<ITopologyNode>().ToList(); }
        }

        public IEnumerable<ITopologyNode> RootNodes
        {
            get { return this.nodes.Where(node => node.Parents.Count == 0).Cast<ITopologyNode>().ToList(); }
        }

        private ITopologyTable2 Table
        {
            get { return this.project.Record.TopologyTable; }
        }

        public RuntimeTopologyNode Find(string nodeId)
        {
            return this.nodes.FirstOrDefault(node => node.NodeID == nodeId);
        }

        /// <summary>Returns the nodes hanging on a parent DTM.</summary>
        public IEnumerable<RuntimeTopologyNode> Children(string parentId)
        {
            return this.nodes.Where(node => node.Parents.ContainsKey(parentId)).ToList();
        }

        public IDTMTopologyNode AddDTM(string dtmId, string parentDtmId, string channelId, bool validate)
        {
            RuntimeDtmListItem item = this.GetDtm(dtmId);
            RuntimeDtmListItem parent = this.GetDtm(parentDtmId);
            if (this.Find(parentDtmId) == null)
            {
                throw new RuntimeFrameException("The parent DTM " + parentDtmId + " is not in the topology.");
            }

            PlantBus bus = this.project.RuntimeFrame.Plant.FindBus(parent.DtmType.Id, channelId);
            if (bus == null)
            {
                throw new RuntimeFrameException("The DTM " + parent.DtmType.Name + " has no channel " + channelId + ".");
            }

            if (validate && !item.DtmType.RequiredProtocols.Any(protocol => protocol.ProtocolId == bus.ProtocolId))
            {
                throw new RuntimeFrameException("The DTM " + item.DtmType.Name + " does not support the protocol of channel " + channelId + ".");
            }

            RuntimeTopologyNode node = this.Find(dtmId);
            if (node == null)
            {
                node = new RuntimeTopologyNode(this, dtmId);
                this.nodes.Add(node);
            }

            node.Parents[parentDtmId] = channelId;
            this.Save(node);
            return node;
        }

        public IDTMTopologyNode AddDTM(string dtmId, string attributes, string parentModuleId)
        {
            this.GetDtm(dtmId);
            if (this.Find(dtmId) != null)
            {
                throw new RuntimeFrameException("The DTM " + dtmId + " is already in the topology.");
            }

            RuntimeTopologyNode node = new RuntimeTopologyNode(this, dtmId);
            this.nodes.Add(node);
            this.Save(node);
            return node;
        }

        public void RemoveDTM(string dtmId, string parentDtmId, bool validate)
        {
            RuntimeTopologyNode node = this.Find(dtmId);
            if (node == null)
            {
                throw new RuntimeFrameException("The DTM " + dtmId + " is not in the topology.");
            }

            if (validate && !this.ValidateRemoveDTM(dtmId, parentDtmId))
            {
                throw new RuntimeFrameException("The DTM " + dtmId + " cannot be removed.");
            }

            if (parentDtmId != null)
            {
                node.Parents.Remove(parentDtmId);
            }

            if (parentDtmId == null || node.Parents.Count == 0)
            {
                this.nodes.Remove(node);
                this.Table.Remove(dtmId);
                foreach (RuntimeTopologyNode child in this.Children(dtmId))
                {
                    this.RemoveDTM(child.NodeID, dtmId, false);
                }
            }
            else
            {
                this.Save(node);
            }

            this.project.Events.OnDataChanged(this.project);
        }

        public bool ValidateRemoveDTM(string dtmId, string parentDtmId)
        {
            RuntimeDtmListItem item = this.project.RuntimeDtms.Find(dtmId);
            return this.Find(dtmId) != null && (item == null || !item.IsOnline) && !this.Children(dtmId).Any();
        }

        /// <summary>Reads the nodes from the topology table.</summary>
        public void Load()
        {
            this.nodes.Clear();
            for (int index = 0; index < this.Table.Count(); index++)
            {
                ITopologyRecord2 record = this.Table[index];
                if (record == null || this.project.RuntimeDtms.Find(record.NodeID) == null)
                {
                    continue;
                }

                RuntimeTopologyNode node = new RuntimeTopologyNode(this, record.NodeID);
                string attributes = record.LoadCustomAttributes();
                if (!string.IsNullOrEmpty(attributes))
                {
                    foreach (XElement parent in XElement.Parse(attributes).Elements("Parent"))
                    {
                        node.Parents[(string)parent.Attribute("Id")] = (string)parent.Attribute("Channel");
                    }
                }

                this.nodes.Add(node);
            }
        }

        private RuntimeDtmListItem GetDtm(string dtmId)
        {
            RuntimeDtmListItem item = this.project.RuntimeDtms.Find(dtmId);
            if (item == null)
            {
                throw new RuntimeFrameException("The project holds no DTM " + dtmId + ".");
            }

            return item;
        }

        private void Save(RuntimeTopologyNode node)
        {
            ITopologyRecord2 record = this.Table[node.NodeID] ?? this.Table.Add(node.NodeID);
            XElement element = new XElement("Node", node.Parents.Select(parent => new XElement("Parent", new XAttribute("Id", parent.Key), new XAttribute("Channel", parent.Value ?? string.Empty))));
            record.SaveCustomAttributes(element.ToString());
            this.project.Events.OnDataChanged(this.project);
        }
    }
}
