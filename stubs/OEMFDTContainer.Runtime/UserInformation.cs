// Stand-in for the FDT container runtime's description of a user (OEMFDTContainer.Runtime.UserInformation).
namespace OEMFDTContainer.Runtime
{
    using System.Globalization;

    /// <summary>Describes the user who accesses a record or a project.</summary>
    public class UserInformation
    {
        /// <summary>Gets or sets the culture.</summary>
        public CultureInfo Culture { get; set; }

        /// <summary>Gets or sets the LCID of the culture.</summary>
        public int CultureLCID { get; set; }

        /// <summary>Gets or sets the machine.</summary>
        public string MachineInfo { get; set; }

        /// <summary>Gets or sets the operation phase.</summary>
        public OperationPhaseEnum OperationPhase { get; set; }

        /// <summary>Gets or sets the session.</summary>
        public string SessionInfo { get; set; }

        /// <summary>Gets or sets the user name.</summary>
        public string UserName { get; set; }

        /// <summary>Gets or sets the user role.</summary>
        public UserRoleEnum UserRole { get; set; }

        /// <summary>Gets the operation phase valid for an FDT version.</summary>
        /// <param name="fdtVersion">The FDT version.</param>
        /// <returns>The operation phase.</returns>
        public OperationPhaseEnum GetValidOperationPhase(FDTVersion fdtVersion)
        {
            return this.OperationPhase;
        }
    }
}
