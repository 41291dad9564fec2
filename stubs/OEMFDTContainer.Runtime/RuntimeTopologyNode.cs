// Part of the stand-in for the FDT container runtime: a DTM node of a project's topology
// (IDTMTopologyNode) with its parents and the channel of each parent it hangs on.
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A DTM node of the topology of the runtime stand-in.
    /// </summary>
    internal class RuntimeTopologyNode : IDTMTopologyNode
    {
        private readonly RuntimeTopology topology;

        public RuntimeTopologyNode(RuntimeTopology topology, string nodeId)
        {
            this.topology = topology;
            this.NodeID = nodeId;
        }

        public string NodeID { get; private set; }

        /// <summary>Gets the channel id by parent DTM id.</summary>
        public IDictionary<string, string> Parents { get; } = new Dictionary<string, string>();

        public IEnumerable<ITopologyNode> ParentNodes
        {
            get { return this.Parents.Keys.Select(parentId => (ITopologyNode)this.topology.Find(parentId)).Where(node => node != null).ToList(); }
        }

        public string GetCommChannelID(string parentId)
        {
            string channelId;
            return parentId != null && this.Parents.TryGetValue(parentId, out channelId) ? channelId : null;
        }
    }
}
