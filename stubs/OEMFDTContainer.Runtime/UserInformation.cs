// Stand-in for the FDT container runtime's description of a user (OEMFDTContainer.Runtime.UserInformation).
namespace OEMFDTContainer.Runtime
{
    /// <summary>Describes the user who accesses a record or a project.</summary>
    public class UserInformation
    {
    }
}
