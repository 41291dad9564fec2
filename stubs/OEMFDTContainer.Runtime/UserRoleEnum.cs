// Stand-in for the FDT container runtime's user role (OEMFDTContainer.Runtime.UserRoleEnum).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's user role.</summary>
    public enum UserRoleEnum
    {
        /// <summary>Operator.</summary>
        Operator,

        /// <summary>Maintainer.</summary>
        Maintainer,

        /// <summary>Configurator.</summary>
        Configurator,

        /// <summary>Designer.</summary>
        Designer,

        /// <summary>Observer.</summary>
        Observer,

        /// <summary>None.</summary>
        None,
    }
}
