#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

#endregion

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	/// <summary>
	/// Provides a C#4DC implementation of <see cref="IPhysicalDeviceIdentification"/> creating an identification with empty properties one can add <see cref="IDeviceIdentificationItem"/>'s during the identification.
	/// </summary>
	[CLSCompliant(false)]
	public class PhysicalDeviceIdentification : IPhysicalDeviceIdentification
	{
		/// <summary>
		/// Guarded by locking on itself in GetIdentificationItem and SetIdentificationItem. It
		/// holds at most one item per Id.
		/// </summary>
		private readonly Collection<IDeviceIdentificationItem> identificationItems = new Collection<IDeviceIdentificationItem>();

		private DateTime acquiredDate;
		private IFdtContainerHost host;
		private long id;
		private IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm;

		/// <summary>
		/// Initializes a new instance of the <see cref="PhysicalDeviceIdentification"/> class.
		/// </summary>
		/// <param name="host">The host.</param>
		/// <param name="acquiredDate">The acquired date.</param>
		/// <param name="id">The id.</param>
		/// <param name="fdtNetworkTopologyNodeDtm">The network topology node dtm of the gateway that was used for identification.</param>
		public PhysicalDeviceIdentification(IFdtContainerHost host, DateTime acquiredDate, long id, IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm)
		{
			this.Host = host;
			this.AcquiredDate = acquiredDate;
			this.Id = id;
			this.NetworkTopologyNodeDtm = fdtNetworkTopologyNodeDtm;
		}

		/// <summary>
		/// Gets the date and time on when the device information were acquired.
		/// </summary>
		/// <value>The acquired date and time of the device information.</value>
		public DateTime AcquiredDate
		{
			get { return this.acquiredDate; }
			private set { this.acquiredDate = value; }
		}

		/// <summary>
		/// Gets the <see cref="Host"/>.
		/// </summary>
		/// <value>The Host.</value>
		public IFdtContainerHost Host
		{
			get { return this.host; }

			private set { this.host = value; }
		}

		/// <summary>
		/// Gets the Id of the PhysicalDeviceIdentification created by the Host.
		/// </summary>
		/// <value>The id of the <see cref="PhysicalDeviceIdentification"/></value>
		public long Id
		{
			get { return this.id; }
			
			private set { this.id = value; }
		}

		/// <summary>
		/// Gets a read only collection of the <see cref="IDeviceIdentificationItem"/>'s that within this <see cref="PhysicalDeviceIdentification"/>.
		/// </summary>
		/// <value>A read only collection of the <see cref="IDeviceIdentificationItem"/>'s that within this <see cref="PhysicalDeviceIdentification"/>.</value>
		public ReadOnlyCollection<IDeviceIdentificationItem> IdentificationItems
		{
			// Wraps the live list rather than copying it. Later SetIdentificationItem calls show
			// through, and enumerating it takes no lock.
			get { return new ReadOnlyCollection<IDeviceIdentificationItem>(this.identificationItems); }
		}

		/// <summary>
		/// Gets a list of the <see cref="IMatchingDtmDeviceType"/>s on the <see cref="PhysicalDeviceIdentification"/> was based.
		/// </summary>
		/// <value>A list of the <see cref="IMatchingDtmDeviceType"/>s the <see cref="PhysicalDeviceIdentification"/> was based.</value>
		public ReadOnlyCollection<IMatchingDtmDeviceType> MatchingDeviceTypes
		{
			get
			{
				// Resolved again on every read from the current protocol id item and the active
				// catalog. Nothing is cached.
				var protocolHandler = this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(this.ProtocolId);
				if (protocolHandler != null)
				{
					return protocolHandler.GetListOfMatchingDtmDeviceTypes(this.IdentificationItems, this.Host.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes);
				}
				
				// When the registry returns no handler, an empty list is returned rather than
				// null.
				var result = new Collection<IMatchingDtmDeviceType>();
				return new ReadOnlyCollection<IMatchingDtmDeviceType>(result);
			}
		}

		/// <summary>
		/// Gets the network topology node dtm of the gateway that was used for identification.
		/// </summary>
		/// <value>The network topology node dtm of the gateway that was used for identification.</value>
		public IFdtNetworkTopologyNodeDtm NetworkTopologyNodeDtm
		{
			get { return this.fdtNetworkTopologyNodeDtm; }

			private set { this.fdtNetworkTopologyNodeDtm = value; }
		}

		/// <summary>
		/// Gets a string with the <see cref="ProtocolId"/> the DTM has to support.
		/// </summary>
		/// <value>The <see cref="ProtocolId"/> of the Node.</value>
		public string ProtocolId
		{
			get
			{
				// The protocol comes from the item with Id "IdBusProtocolId", and its display
				// value is used, not its raw value.
				var identitificationValue = this.GetIdentificationItem("IdBusProtocolId");
				if (identitificationValue != null)
				{
					return identitificationValue.DisplayValue;
				}
				
				// Empty string, not null, while that item has not been set.
				return string.Empty;
			}
		}

		/// <summary>
		/// Deletes this instance from the <see cref="IFdtProjectManager"/>.
		/// </summary>
		public void Delete()
		{
			this.Host.FdtProjectManager.DeletePhysicalDeviceIdentification(this);
		}

		/// <summary>
		/// Gets a <see cref="IDeviceIdentificationItem"/>.
		/// </summary>
		/// <param name="id">Id of <see cref="IDeviceIdentificationItem"/>.</param>
		/// <returns>An instance of the <see cref="IDeviceIdentificationItem"/> or null.</returns>
		public IDeviceIdentificationItem GetIdentificationItem(string id)
		{
			IEnumerable<IDeviceIdentificationItem> identificationItem;

			lock (this.identificationItems)
			{
				// The query is deferred, so FirstOrDefault has to run inside the lock for the scan
				// to be guarded. Ids compare by ordinal, case-sensitive equality.
				identificationItem = from identificationItems in this.identificationItems where identificationItems.Id == id select identificationItems;
				return identificationItem.FirstOrDefault();
			}
		}

		/// <summary>
		/// Sets a new <see cref="IDeviceIdentificationItem"/>.
		/// </summary>
		/// <param name="identificationItem">The <see cref="IDeviceIdentificationItem"/> to set.</param>
		public void SetIdentificationItem(IDeviceIdentificationItem identificationItem)
		{
			if (identificationItem == null)
			{
				throw new ArgumentNullException("identificationItem");
			}

			IDeviceIdentificationItem oldDsv;

			// The lookup re-enters this same lock, which Monitor allows on one thread. Holding the
			// lock across find, remove and add keeps two callers from both adding an item with the
			// same Id.
			lock (this.identificationItems)
			{
				oldDsv = this.GetIdentificationItem(identificationItem.Id);

				if (oldDsv != null)
				{
					// A replaced item is removed and the new one appended, so replacing moves that
					// Id to the end of the list.
					this.identificationItems.Remove(oldDsv);
				}

				this.identificationItems.Add(identificationItem);
			}
		}
	}
}
