#region Using Directives

using System;
using System.Globalization;
using OEMFDTContainer.Runtime;

#endregion

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	/// <summary>
	/// Provides an C#4DC implementation of <see cref="IUserInformation"/> wrapping the RuntimeFrameUserInformation.
	/// </summary>
	[CLSCompliant(false)]
	public class UserInformation : IUserInformation
	{
		/// <summary>
		/// Holds no state of its own. Every property reads and writes straight through to this
		/// runtime object, so changes made on either side are seen by the other.
		/// </summary>
		private readonly OEMFDTContainer.Runtime.UserInformation runtimeFrameUserInformation;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserInformation"/> class.
		/// </summary>
		/// <param name="runtimeFrameUserInformation">The runtime frame UserInformation.</param>
		public UserInformation(OEMFDTContainer.Runtime.UserInformation runtimeFrameUserInformation)
		{
			// Every member dereferences this object, so it has to be non-null.
			this.runtimeFrameUserInformation = runtimeFrameUserInformation;
		}

		/// <summary>
		/// Gets or sets the <see cref="Culture"/>.
		/// </summary>
		public CultureInfo Culture
		{
			get
			{
				return this.runtimeFrameUserInformation.Culture;
			}

			set
			{
				this.runtimeFrameUserInformation.Culture = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="CultureLcid"/>.
		/// </summary>
		public int CultureLcid
		{
			get
			{
				return this.runtimeFrameUserInformation.CultureLCID;
			}

			set
			{
				this.runtimeFrameUserInformation.CultureLCID = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="MachineInfo"/>.
		/// </summary>
		public string MachineInfo
		{
			get
			{
				return this.runtimeFrameUserInformation.MachineInfo;
			}

			set
			{
				this.runtimeFrameUserInformation.MachineInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="OperationPhase"/>.
		/// </summary>
		public OperationPhase OperationPhase
		{
			get
			{
				// Operation phase and user role are converted between wrapper and runtime enums on
				// every get and set. No converted value is cached.
				return DtmProxy.ConvertRuntimeFrameOperationPhaseToOperationPhase(this.runtimeFrameUserInformation.OperationPhase);
			}

			set
			{
				this.runtimeFrameUserInformation.OperationPhase = DtmProxy.ConvertOperationPhaseToRuntimeFrameOperationPhase(value);
			}
		}

		/// <summary>
		/// Gets the <see cref="RuntimeFrameUserInformation"/>.
		/// </summary>
		public OEMFDTContainer.Runtime.UserInformation RuntimeFrameUserInformation
		{
			get
			{
				return this.runtimeFrameUserInformation;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="SessionInfo"/>.
		/// </summary>
		public string SessionInfo
		{
			get
			{
				return this.runtimeFrameUserInformation.SessionInfo;
			}

			set
			{
				this.runtimeFrameUserInformation.SessionInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="UserName"/>.
		/// </summary>
		public string UserName
		{
			get
			{
				return this.runtimeFrameUserInformation.UserName;
			}

			set
			{
				this.runtimeFrameUserInformation.UserName = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="UserRole"/>.
		/// </summary>
		public UserRole UserRole
		{
			get
			{
				return DtmProxy.ConvertRuntimeFrameUserRoleToUserRole(this.runtimeFrameUserInformation.UserRole);
			}

			set
			{
				this.runtimeFrameUserInformation.UserRole = DtmProxy.ConvertUserRoleToRuntimeFrameUserRole(value);
			}
		}

		/// <summary>
		/// Gets the valid operation phase.
		/// </summary>
		/// <param name="fdtVersion">The FDT version.</param>
		/// <returns>The valid <see cref="OperationPhase"/> for the given FDT version.</returns>
		public OperationPhase GetValidOperationPhase(IFdtVersion fdtVersion)
		{
			if (fdtVersion == null)
			{
				throw new ArgumentNullException("fdtVersion");
			}

			// The valid phase depends on the FDT version. It is asked of the runtime object with
			// the runtime form of that version, then converted back.
			return DtmProxy.ConvertRuntimeFrameOperationPhaseToOperationPhase(this.runtimeFrameUserInformation.GetValidOperationPhase(fdtVersion.RuntimeFrameVersion));
		}
	}
}
