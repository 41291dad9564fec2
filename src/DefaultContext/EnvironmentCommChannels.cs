using System;
using OEMFDTContainer.Runtime.Callbacks;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
	/// <summary>
	/// Handles communication between FDT containers and DTMs.
	/// </summary>
	[CLSCompliant(false)]
	public class EnvironmentCommChannels : IEnvironmentCommChannels
	{
		private readonly IFdtContainerHost host;

		/// <summary>
		/// Initializes a new instance of the <see cref="EnvironmentCommChannels"/> class.
		/// </summary>
		/// <param name="host">The <see cref="IFdtContainerHost"/> creating this instance.</param>
		public EnvironmentCommChannels(IFdtContainerHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Gets the <see cref="IFdtContainerHost"/> creating this instance.
		/// </summary>
		/// <value>The host.</value>
		public IFdtContainerHost Host
		{
			get { return host; }
		}

		#region IEnvironmentCommChannels Members

		/// <summary>
		/// Requests a reference to the communication channel.
		/// </summary>
		/// <param name="channelId">Channel id.</param>
		/// <returns>Channel instance.</returns>
		public object GetChannelReference(string channelId)
		{
			// No channel is ever provided; every channel id resolves to null.
			return null;
		}

		/// <summary>
		/// Releases a reference to the communication channel.
		/// </summary>
		/// <param name="channelId">Channel id.</param>
		public void ReleaseChannelReference(string channelId)
		{
			// Releasing is unsupported; callers must not call this since no reference is handed
			// out.
			throw new NotSupportedException();
		}

		#endregion
	}
}
