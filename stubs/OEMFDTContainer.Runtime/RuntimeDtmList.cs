// Part of the stand-in for the FDT container runtime: the DTM list of a project (IDTMList), kept in
// the project record's DTM table (one record per DTM, its type, tag and address in the record's
// custom attributes).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.Exceptions;

    /// <summary>
    /// The DTMs of a project of the runtime stand-in.
    /// </summary>
    internal class RuntimeDtmList : IDTMList
    {
        private readonly RuntimeFrameProject project;

        private readonly List<RuntimeDtmListItem> items = new List<RuntimeDtmListItem>();

        public RuntimeDtmList(RuntimeFrameProject project)
        {
            this.project = project;
        }

        public IEnumerable<RuntimeDtmListItem> Items
        {
            get { return this.items.ToList(); }
        }

        private IDTMTable2 Table
        {
            get { return this.project.Record.DTMTable; }
        }

        public IDTMListItem this[string dtmId]
        {
            get { return this.Find(dtmId); }
        }

        public RuntimeDtmListItem Find(string dtmId)
        {
            return this.items.FirstOrDefault(item => item.DTMID == dtmId);
        }

        public IDTMListItem AddDtm(TypeInfoProvider typeInfoProvider)
        {
            PlantDtmType dtmType = this.project.RuntimeFrame.FindDtmType(typeInfoProvider.ID);
            if (dtmType == null)
            {
                throw new RuntimeFrameException("The DTM type " + typeInfoProvider.Name + " is not installed.");
            }

            // A new DTM's default tag: its type name and the first number no DTM of the project has in its tag.
            int number = 1;
            while (this.items.Any(item => item.TAG == dtmType.Name + " " + number))
            {
                number++;
            }

            return this.Add(dtmType, dtmType.Name + " " + number, string.Empty, null);
        }

        public IDTMListItem ImportDTM(global::Fdt.Frame.ImportExport.DtmNode dtmNode)
        {
            PlantDtmType dtmType = this.project.RuntimeFrame.FindDtmType(dtmNode.DtmTypeId);
            if (dtmType == null)
            {
                throw new RuntimeFrameException("The DTM type of the imported DTM is not installed.");
            }

            return this.Add(dtmType, dtmNode.Tag, dtmNode.BusAddress, dtmNode.Parameters);
        }

        public global::Fdt.Frame.ImportExport.DtmNode ExportDTM(string dtmId)
        {
            RuntimeDtmListItem item = this.Get(dtmId);
            return new global::Fdt.Frame.ImportExport.DtmNode { DtmTypeId = item.DtmType.Id, Tag = item.TAG, BusAddress = item.BusAddress, Parameters = item.Parameters.ToDictionary(pair => pair.Key, pair => pair.Value) };
        }

        public void RemoveDTM(string dtmId, bool forced)
        {
            RuntimeDtmListItem item = this.Get(dtmId);
            if (!forced && this.project.RuntimeTopology.Find(dtmId) != null)
            {
                throw new RuntimeFrameException("The DTM " + dtmId + " is still in the topology.");
            }

            if (!forced && item.IsOnline)
            {
                throw new RuntimeFrameException("The DTM " + dtmId + " is online.");
            }

            item.Close();
            this.items.Remove(item);
            this.Table.RemoveDTM(dtmId);
            this.project.Events.OnDataChanged(this.project);
        }

        /// <summary>Reads the DTMs from the DTM table.</summary>
        public void Load()
        {
            this.items.Clear();
            for (int index = 0; this.Table[index] != null; index++)
            {
                IDTMRecord2 record = this.Table[index];
                RuntimeDtmListItem item = RuntimeDtmListItem.FromRecord(this.project, record);
                if (item != null)
                {
                    this.items.Add(item);
                }
            }
        }

        private RuntimeDtmListItem Get(string dtmId)
        {
            RuntimeDtmListItem item = this.Find(dtmId);
            if (item == null)
            {
                throw new RuntimeFrameException("The project holds no DTM " + dtmId + ".");
            }

            return item;
        }

        private RuntimeDtmListItem Add(PlantDtmType dtmType, string tag, string busAddress, IDictionary<string, string> parameters)
        {
            string dtmId = Guid.NewGuid().ToString();
            IDTMRecord2 record = this.Table.Add(dtmId);
            RuntimeDtmListItem item = new RuntimeDtmListItem(this.project, record, dtmType) { TAG = tag ?? string.Empty, BusAddress = busAddress ?? string.Empty };
            if (parameters != null)
            {
                foreach (KeyValuePair<string, string> parameter in parameters)
                {
                    item.Parameters[parameter.Key] = parameter.Value;
                }
            }

            item.SaveAttributes();
            this.items.Add(item);
            this.project.Events.OnDataChanged(this.project);
            return item;
        }
    }
}
