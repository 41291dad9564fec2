/*
 * Adapts one topology row of the typed project dataset to the topology record interface, mapping
 * NodeID, custom attributes and engineering data directly to the row's columns.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    [CLSCompliant(false)]
    public class TopologyRecord2 : DbRecord2, ITopologyRecord2
    {
        #region Fields (1)

        /// <summary>
        /// Row given at construction; every member reads or writes it, so a null row fails on first
        /// access.
        /// </summary>
        private readonly FdtProjectDataSet.TopologyRow fdtTopologyDataRow;

        #endregion Fields (1)

        #region Constructors (1)

        public TopologyRecord2(IFdtContainerHost host, FdtProjectDataSet.TopologyRow topologyRow)
            : base(host)
        {
            this.fdtTopologyDataRow = topologyRow;
        }

        #endregion Constructors (1)

        #region Properties (1)

        public string NodeID
        {
            get { return this.fdtTopologyDataRow.NodeId; }
        }

        #endregion Properties (1)

        #region Methods (4)

        // Public Methods (4) 

        public string LoadCustomAttributes()
        {
            return this.fdtTopologyDataRow.CustomAttributes;
        }

        public byte[] LoadEngineeringData()
        {
            return this.fdtTopologyDataRow.EngineeringData;
        }

        /// <summary>
        /// Assigns the column on the in-memory row only; a later LoadCustomAttributes returns the
        /// same string.
        /// </summary>
        public void SaveCustomAttributes(string customAttributesData)
        {
            this.fdtTopologyDataRow.CustomAttributes = customAttributesData;
        }

        public void SaveEngineeringData(byte[] engineeringData)
        {
            this.fdtTopologyDataRow.EngineeringData = engineeringData;
        }

        #endregion Methods (4)
    }
}
