namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Globalization;
    using LANLAVAN.BRAMENO.Progress;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// An open project: its network topology, its user and its stored data.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtProject : IProgressProvider, IDisposable
    {
        /// <summary>
        /// Gets the <see cref="IFdtContainer"/> of the C4 Handler.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the <see cref="IFdtContainerHost"/> of the C4 Handler.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the <see cref="IFdtNetworkTopology"/>.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Gets the Id of the FDT project.
        /// </summary>
        string ProjectId { get; }

        /// <summary>
        /// Gets the name of the FDT project.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Gets the OEM FDT Container <see cref="IFrameProject"/>.
        /// </summary>
        IFrameProject RuntimeFrameProject { get; }

        /// <summary>
        /// Issues a change culture request to all Dtms containing the specified culture.
        /// </summary>
        /// <param name="culture">
        /// The culture.
        /// </param>
        void ChangeCulture(CultureInfo culture);

        /// <summary>
        /// Closes the <see cref="IFdtProject"/> and asks the user if he wants to save the project if there are unsaved changes.
        /// </summary>
        void Close();

        /// <summary>
        /// Closes the <see cref="IFdtProject"/> and asks the user if he wants to save the project if there are unsaved changes.
        /// </summary>
        /// <param name="silent">
        /// Do not ask the user to save the project wether there are changes.
        /// </param>
        /// <param name="save">
        /// The save value to use in silent mode.
        /// </param>
        void Close(bool silent, bool save);

        /// <summary>
        /// Closes the <see cref="IFdtProject"/> and asks the user if he wants to save the project if there are unsaved changes.
        /// </summary>
        /// <param name="silent">
        /// Do not ask the user to save the project wether there are changes.
        /// </param>
        /// <param name="save">
        /// The save value to use in silent mode.
        /// </param>
        /// <param name="force">
        /// Some conditions that would stop the process are not checked.
        /// This is used to close orphaned projects.
        /// </param>
        void Close(bool silent, bool save, bool force);

        /// <summary>
        /// Seraches a <see cref="IFdtNetworkTopologyNodeDtm"/> based on the dtm id.
        /// </summary>
        /// <param name="dtmId">
        /// The id of the dtm to search.
        /// </param>
        /// <returns>
        /// Returns a <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </returns>
        IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId);

        /// <summary>
        /// Save the project.
        /// </summary>
        void Save();
    }
}
