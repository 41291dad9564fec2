// Stand-in for the function part of the FDT container runtime's DTM proxy (OEMFDTContainer.Runtime.IProxyBaseFunctions).
namespace OEMFDTContainer.Runtime
{
    using System;
    using global::Fdt;
    using global::Fdt.Dtm.Functions;
    using global::Fdt.Dtm.Reporting;

    /// <summary>The function part of the FDT container runtime's DTM proxy.</summary>
    public interface IProxyBaseFunctions
    {
        /// <summary>Gets the reports.</summary>
        ReportInfo AvailableReports { get; }

        /// <summary>Gets the id of the default function.</summary>
        string DefaultFunctionId { get; }

        /// <summary>Gets the functions.</summary>
        FunctionInfo DTMFunctions { get; }

        /// <summary>Gets a value indicating whether the identification area is hidden on user interfaces.</summary>
        bool HideIdentificationAreaOnUiFunctions { get; set; }

        /// <summary>Closes all user interfaces.</summary>
        void CloseAllGUIs();

        /// <summary>Runs a command function.</summary>
        /// <param name="commandFunction">The function.</param>
        /// <param name="functionParameters">The arguments.</param>
        void ExecuteCommandFunction(CommandFunction commandFunction, FdtList<FunctionArgument> functionParameters);

        /// <summary>Runs a function.</summary>
        /// <param name="functionItem">The function.</param>
        void ExecuteFunction(FunctionItem functionItem);

        /// <summary>Gets a report.</summary>
        /// <param name="reportId">The report.</param>
        /// <param name="directoryPath">The folder.</param>
        /// <returns>The report.</returns>
        string GetReport(int reportId, Uri directoryPath);

        /// <summary>Opens the user interface.</summary>
        /// <param name="modal">True for a modal one.</param>
        /// <returns>True when opened.</returns>
        bool OpenGUI(bool modal);

        /// <summary>Opens a user interface.</summary>
        /// <param name="applicationId">The application.</param>
        /// <returns>True when opened.</returns>
        bool OpenGUI(global::Fdt.Dtm.Functions.ApplicationId applicationId);

        /// <summary>Opens a user interface.</summary>
        /// <param name="applicationId">The application.</param>
        /// <param name="modal">True for a modal one.</param>
        /// <returns>True when opened.</returns>
        bool OpenGUI(global::Fdt.Dtm.Functions.ApplicationId applicationId, bool modal);
    }
}
