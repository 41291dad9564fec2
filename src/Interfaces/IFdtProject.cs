namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Globalization;
    using LANLAVAN.BRAMENO.Progress;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// An open project: its name and its network topology.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtProject : LANLAVAN.BRAMENO.Progress.IProgressProvider, IDisposable
    {
        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the network topology of the project.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Gets a value indicating whether the project has been closed.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// Closes the project.
        /// </summary>
        /// <param name="silent">True to ask the user nothing.</param>
        /// <param name="save">True to save first.</param>
        /// <param name="force">True to close even if a DTM refuses.</param>
        void Close(bool silent, bool save, bool force);

        /// <summary>
        /// Saves the project.
        /// </summary>
        void Save();

        /// <summary>
        /// Gets the Id of the FDT project.
        /// </summary>
        string ProjectId { get; }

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
        /// Seraches a <see cref="IFdtNetworkTopologyNodeDtm"/> based on the dtm id.
        /// </summary>
        /// <param name="dtmId">
        /// The id of the dtm to search.
        /// </param>
        /// <returns>
        /// Returns a <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </returns>
        IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId);
    }
}
