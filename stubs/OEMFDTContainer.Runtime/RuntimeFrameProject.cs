// Part of the stand-in for the FDT container runtime: an open project (IFrameProject). Its DTM list
// and topology are kept in the project record the context's storage adapter hands out (the DTM and
// topology tables), so the frame's own project storage holds them.
namespace OEMFDTContainer.Runtime
{
    using System.Globalization;
    using System.Linq;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// An open project of the runtime stand-in.
    /// </summary>
    internal class RuntimeFrameProject : IFrameProject
    {
        public RuntimeFrameProject(RuntimeFrame runtimeFrame, IProjectRecord2 record, DataAccessModeEnum dataAccessMode, UserInformation userInformation)
        {
            this.RuntimeFrame = runtimeFrame;
            this.Record = record;
            this.DataAccessMode = dataAccessMode;
            this.UserInfo = userInformation;
            this.RuntimeDtms = new RuntimeDtmList(this);
            this.RuntimeTopology = new RuntimeTopology(this);
        }

        public RuntimeFrame RuntimeFrame { get; private set; }

        public IProjectRecord2 Record { get; private set; }

        public RuntimeDtmList RuntimeDtms { get; private set; }

        public RuntimeTopology RuntimeTopology { get; private set; }

        public string ProjectName
        {
            get { return this.Record.ProjectName; }
        }

        public string ProjectID
        {
            get { return this.Record.ProjectID; }
        }

        public DataAccessModeEnum DataAccessMode { get; private set; }

        public FrameProjectEvents Events { get; } = new FrameProjectEvents();

        public ITopology Topology
        {
            get { return this.RuntimeTopology; }
        }

        public UserInformation UserInfo { get; private set; }

        public IDTMList DTMs
        {
            get { return this.RuntimeDtms; }
        }

        /// <summary>Gets a value indicating whether the project was released.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>Reads the DTM list and the topology from the project record.</summary>
        public void Load()
        {
            this.RuntimeDtms.Load();
            this.RuntimeTopology.Load();
        }

        public void ChangeCulture(CultureInfo culture)
        {
            this.UserInfo.Culture = culture;
            this.UserInfo.CultureLCID = culture.LCID;
        }

        public void DisposeRequest(bool force)
        {
            if (!force && this.RuntimeDtms.Items.Any(item => item.IsOnline))
            {
                throw new Exceptions.RuntimeFrameException("A DTM of the project is online.");
            }

            foreach (RuntimeDtmListItem item in this.RuntimeDtms.Items)
            {
                item.Close();
            }

            this.IsDisposed = true;
            this.RuntimeFrame.ProjectClosed(this);
        }

        public void SaveProject(bool saveDtms)
        {
            this.Events.OnProgress(this, new ProgressEventArgs { Show = true, Message = this.ProjectName, Progress = 0 });
            foreach (RuntimeDtmListItem item in this.RuntimeDtms.Items)
            {
                item.SaveAttributes();
                if (saveDtms)
                {
                    item.SaveData();
                }
            }

            this.Events.OnProgress(this, new ProgressEventArgs { Show = false, Message = this.ProjectName, Progress = 100 });
        }
    }
}
