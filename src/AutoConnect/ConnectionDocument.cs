namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using LANLAVAN.BRAMENO.Base;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// Holds the data and the state of a connection wizard run.
    /// </summary>
    [CLSCompliant(false)]
    public class ConnectionDocument : IConnectionDocument
    {
        /// <summary>
        /// The registry of dtm handlers used by all connection documents.
        /// </summary>
        private static IConnectionWizardDtmHandlerRegistry connectionWizardRegistry;

        /// <summary>
        /// The communication units that are supplied.
        /// </summary>
        private readonly ReadOnlyCollection<ICommunicationUnit> communicationUnits;

        /// <summary>
        /// The connection wizard that is using this document.
        /// </summary>
        private readonly IConnectionWizard connectionWizard;

        private IFdtNetworkTopologyNodeDtmComm communicationDtm;

        private ReadOnlyCollection<IDtmDeviceTypeInfo> communicationDtms;

        private IFdtProject fdtProject;

        private string fdtProjectName;

        private ICommunicationUnit selectedCommunicationUnit;

        private ConnectionWizardState state;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionDocument"/> class.
        /// </summary>
        /// <param name="connectionWizard">
        /// The connection wizard that is using this document.
        /// </param>
        /// <param name="communicationUnits">
        /// The communication units that the user may select from.
        /// </param>
        public ConnectionDocument(IConnectionWizard connectionWizard, ReadOnlyCollection<ICommunicationUnit> communicationUnits)
        {
            // Every document starts here, and its state is never set back to Uninitialized. A
            // document can therefore create its project only once.
            this.State = ConnectionWizardState.Uninitialized;

            this.connectionWizard = connectionWizard;
            this.communicationUnits = communicationUnits;
        }

        /// <summary>
        /// Gets or sets the connection wizard registry used by the connection wizard document.
        /// </summary>
        public static IConnectionWizardDtmHandlerRegistry ConnectionWizardRegistry
        {
            get
            {
                // The registry is created on first read. A registry assigned before then replaces
                // the default one, which holds only the catch-all "*" handler.
                if (connectionWizardRegistry == null)
                {
                    connectionWizardRegistry = new ConnectionWizardDtmHandlerRegistry();
                }

                return connectionWizardRegistry;
            }

            set
            {
                // Assigning null makes the next read build a fresh default registry.
                connectionWizardRegistry = value;
            }
        }

        /// <summary>
        /// Gets CommunicationDtm.
        /// </summary>
        public IFdtNetworkTopologyNodeDtmComm CommunicationDtm
        {
            get => communicationDtm;
            private set => communicationDtm = value;
        }

        /// <summary>
        /// Gets the communication Dtms that are allowed for the IConnectionWizardDocument.
        /// </summary>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> CommunicationDtms
        {
            get => communicationDtms;
            private set => communicationDtms = value;
        }

        /// <summary>
        /// Gets the communication units that are supplied.
        /// </summary>
        public ReadOnlyCollection<ICommunicationUnit> CommunicationUnits
        {
            get { return this.communicationUnits; }
        }

        /// <summary>
        /// Gets the connection wizard that is using this document.
        /// </summary>
        public IConnectionWizard ConnectionWizard
        {
            get { return this.connectionWizard; }
        }

        /// <summary>
        /// Gets FdtContainer.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get { return this.connectionWizard.FdtContainer; }
        }

        /// <summary>
        /// Gets the FdtProject.
        /// </summary>
        public IFdtProject FdtProject
        {
            get => fdtProject;
            private set => fdtProject = value;
        }

        /// <summary>
        /// Gets the FdtProject Name.
        /// </summary>
        public string FdtProjectName
        {
            get => fdtProjectName;
            private set => fdtProjectName = value;
        }

        /// <summary>
        /// Gets the selected communication unit to use.
        /// </summary>
        public ICommunicationUnit SelectedCommunicationUnit
        {
            get => selectedCommunicationUnit;
            private set => selectedCommunicationUnit = value;
        }

        /// <summary>
        /// Gets the state that the connection wizard document is in.
        /// </summary>
        public ConnectionWizardState State
        {
            get => state;
            private set => state = value;
        }

        /// <summary>
        /// Checks whether the dtm should be configured. 
        /// </summary>
        public void CheckForCommunicationDtmConfiguration()
        {
            // This step is accepted only after a communication DTM has been added to the topology,
            // whether by picking a unit or by picking a DTM type.
            if (this.State != ConnectionWizardState.CommunicationDtmToUseSelected)
            {
                this.ThrowInvalidOperationException(Resources.CreateFdtProject);
            }
            else
            {
                // The handler is resolved by name and version first, then by name alone, then by
                // "*".
                var dtmHandler = GetDtmHandler(this.CommunicationDtm);
                dtmHandler.ConfigureDtm(this.CommunicationDtm);
                // This state makes the wizard loop report completion and stop.
                this.State = ConnectionWizardState.CheckedForCommunicationDtmConfiguration;
            }
        }

        /// <summary>
        /// Creates an FdtProject. 
        /// </summary>
        public void CreateNewFdtProject()
        {
            if (this.State != ConnectionWizardState.Uninitialized)
            {
                this.ThrowInvalidOperationException(Resources.CreateFdtProject);
            }
            else
            {
                // A new GUID string gives every run its own project name. The default format is 36
                // characters: 32 hex digits and 4 hyphens.
                this.FdtProjectName = Guid.NewGuid().ToString();
                this.FdtProject = this.FdtContainer.CreateProject(this.FdtProjectName);
                this.State = ConnectionWizardState.FdtProjectCreated;
            }
        }

        /// <summary>
        /// Lets the user select which communication dtm that he wishes to use.
        /// </summary>
        public void SelectCommunicationDtmToUse()
        {
            if (this.State != ConnectionWizardState.CommunicationUnitSelected)
            {
                this.ThrowInvalidOperationException(Resources.CreateFdtProject);
            }
            else
            {
                // The list offered here is the whole catalog root. SelectCommunicationUnit filled
                // it before setting CommunicationUnitSelected.
                var result = this.FdtContainer.Host.FdtUserInterface.SelectSingleDtmDeviceType(
                    Resources.SelectCommDtmToAdd,
                    this.CommunicationDtms,
                    MessageButton.OkCancel);
                if (result.ResultMessage == ResultMessage.OK)
                {
                    // Pressing OK with nothing chosen is an error, not a cancel.
                    if (result.SelectedItem != null)
                    {
                        this.CommunicationDtm = this.AddCommDtm(result.SelectedItem);
                        this.State = ConnectionWizardState.CommunicationDtmToUseSelected;
                    }
                    else
                    {
                        throw new FdtException(
                            Resources.CommunicationDtmSelectionIsMissing);
                    }                    
                }
                else
                {
                    // Any result other than OK ends the run as canceled. The wizard then sets
                    // e.Cancel.
                    this.State = ConnectionWizardState.Canceled;
                }
            }
        }

        /// <summary>
        /// Enables the user to select which communication unit that he wishes to use.
        /// </summary>
        public void SelectCommunicationUnit()
        {
            if (this.State != ConnectionWizardState.FdtProjectCreated)
            {
                this.ThrowInvalidOperationException(Resources.CreateFdtProject);
            }
            else
            {
                // With no units supplied, the unit dialog is skipped and every DTM type in the
                // active catalog is offered in the next step.
                if (this.communicationUnits.Count == 0)
                {
                    this.CommunicationDtms = this.FdtContainer.ActiveDtmCatalog.DtmDeviceTypesRoot;
                    this.State = ConnectionWizardState.CommunicationUnitSelected;
                    return;
                }

                var result = this.FdtContainer.Host.UserInterface.SelectSingleCommunicationUnit(
                    Resources.SelectCommunicationUnitTitle,
                    this.communicationUnits,
                    MessageButton.OkCancel,
                    DefaultMessageButton.Button3);

                if (result.ResultMessage == ResultMessage.OK)
                {
                    this.SelectedCommunicationUnit = result.SelectedItem;

                    // Pressing OK without a unit falls back to choosing a DTM type from the
                    // catalog.
                    if (this.SelectedCommunicationUnit == null)
                    {
                        this.CommunicationDtms = this.FdtContainer.ActiveDtmCatalog.DtmDeviceTypesRoot;
                        this.State = ConnectionWizardState.CommunicationUnitSelected;
                    }
                    else
                    {
                        // A chosen unit already names its communication DTM, so the DTM selection
                        // step is skipped.
                        this.CommunicationDtm = this.AddCommDtm(this.SelectedCommunicationUnit);
                        this.State = ConnectionWizardState.CommunicationDtmToUseSelected;
                    }
                }
                else
                {
                    this.State = ConnectionWizardState.Canceled;
                }
            }
        }

        /// <summary>
        /// Finds the the best matching dtm handler from the registry.
        /// </summary>
        /// <param name="dtm">The dtm that should be handled.</param>
        /// <returns>The best matching <see cref="IConnectionWizardDtmHandler"/>.</returns>
        private static IConnectionWizardDtmHandler GetDtmHandler(IFdtNetworkTopologyNodeDtm dtm)
        {
            var deviceInfo = dtm.AssignedDtmDeviceType;
            // Name and version are joined with no separator. For example, Name "Foo" and Version
            // "1.2" give "Foo1.2". The registry upper-cases this before the lookup.
            var dtmName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", deviceInfo.Name, deviceInfo.Version);
            IConnectionWizardDtmHandler handler = ConnectionWizardRegistry.GetDtmHandlerByDtmName(dtmName);
            if (handler != null)
            {
                return handler;
            }

            dtmName = deviceInfo.Name;
            handler = ConnectionWizardRegistry.GetDtmHandlerByDtmName(dtmName);
            if (handler != null)
            {
                return handler;
            }

            // "*" is the catch-all key. The default registry always registers a handler for it.
            handler = ConnectionWizardRegistry.GetDtmHandlerByDtmName("*");
            if (handler != null)
            {
                return handler;
            }

            // Reached only when the registry holds no "*" handler.
            return null;
        }

        /// <summary>
        /// Adds a communication DTM from the supplied communication unit.
        /// </summary>
        /// <param name="communicationUnit">The communication unit to add the DTM for.</param>
        /// <returns>The created <see cref="IFdtNetworkTopologyNodeDtmComm"/>.</returns>
        private IFdtNetworkTopologyNodeDtmComm AddCommDtm(ICommunicationUnit communicationUnit)
        {
            var commDtmDeviceType = this.GetDtmDeviceType(communicationUnit.CommDtmName);
            return this.AddCommDtm(commDtmDeviceType);
        }

        /// <summary>
        /// Adds the indicated DtmDeviceType as a communication dtm to the network topology.
        /// </summary>
        /// <param name="commDtmDeviceType">The dtm device type to add as a communication dtm.</param>
        /// <returns>The created <see cref="IFdtNetworkTopologyNodeDtmComm"/>.</returns>
        private IFdtNetworkTopologyNodeDtmComm AddCommDtm(IDtmDeviceTypeInfo commDtmDeviceType)
        {
            return this.FdtProject.NetworkTopology.HostPC.AddCommDtm(commDtmDeviceType);
        }

        /// <summary>
        /// Gets the dtm device type by naming it.
        /// </summary>
        /// <param name="dtmDeviceTypeName">Name of the dtm device type to get.</param>
        /// <returns>The found device type.</returns>
        private IDtmDeviceTypeInfo GetDtmDeviceType(string dtmDeviceTypeName)
        {
            // The name must match exactly, case included, unlike the case-insensitive handler
            // lookup. If several types share the name, the first one in catalog order is used.
            var result = this.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes.Where(deviceType => deviceType.Name == dtmDeviceTypeName);
            var found = result.FirstOrDefault();

            if (found == null)
            {
                var exceptionMessage = string.Format(
                    CultureInfo.CurrentUICulture,
                    Resources.CommunicatonDtm_NotFoundInDtmCatalogPleaseInstallIt,
                    dtmDeviceTypeName);
                // A unit whose DTM is not installed stops the run here, and the missing name
                // appears in the message.
                throw new FdtException(exceptionMessage);
            }

            return found;
        }

        /// <summary>
        /// Throws an <see cref="FdtException"/> with a default message created from
        /// the unavailable operation and current state.
        /// </summary>
        /// <param name="operationName">
        /// The unavailable operation.
        /// </param>
        private void ThrowInvalidOperationException(string operationName)
        {
            // The current state is put in the message so the out-of-order step can be traced.
            var exceptionMessage = string.Format(
                        CultureInfo.CurrentUICulture,
                        Resources.InvalidOperationInConnectionWizardOperation_isInvalidInState_,
                        operationName,
                        this.State);
            throw new FdtException(exceptionMessage);
        }
    }
}
