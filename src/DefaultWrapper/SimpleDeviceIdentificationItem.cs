#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using OEMFDTContainer.Runtime;

#endregion

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	/// <summary>
	/// Represents a Value created by the FDT-Container to identify Physical Devices represents a Scan value, for example an Uniqueid or an EDD-name.
	/// </summary>
	[CLSCompliant(false)]
	public class SimpleDeviceIdentificationItem : IDeviceIdentificationItem
	{
		private string displayValue;
		private IFdtContainerHost host;
		private string id;
		private IIdentAttributeItem identAttributeItem;
		private string name;
		private string value;

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleDeviceIdentificationItem"/> class.
		/// </summary>
		/// <param name="host">The host.</param>
		/// <param name="id">The id.</param>
		/// <param name="name">The name.</param>
		/// <param name="value">The protocol specific value.</param>
		/// <param name="displayValue">The display value.</param>
		public SimpleDeviceIdentificationItem(IFdtContainerHost host, string id, string name, string value, string displayValue)
		{
			this.Host = host;
			this.Id = id;
			this.Name = name;
			this.Value = value;
			this.DisplayValue = displayValue;

			// Host must already be set here. The wrapper is created once from name, value and id
			// (in that order), and it never needs rebuilding because all three have private
			// setters and are fixed after construction.
			this.IdentAttributeItem = this.Host.WrapperFactory.CreateIdentAttribute(new CustomIdentValue(name, value, id));
		}

		/// <summary>
		/// Gets the display value.
		/// </summary>
		/// <value>The display value.</value>
		public string DisplayValue
		{
			get { return this.displayValue; }

			private set { this.displayValue = value; }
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
		/// Gets the Id of this instance of the <see cref="SimpleDeviceIdentificationItem"/> created by the Host.
		/// </summary>
		/// <value>The id of this instance of the <see cref="SimpleDeviceIdentificationItem"/></value>
		public string Id
		{
			get { return this.id; }

			private set { this.id = value; }
		}

		/// <summary>
		/// Gets the underlying wrapper of the <see cref="IIdentAttributeItem"/>.
		/// </summary>
		/// <value>The underlying wrapper of the <see cref="IIdentAttributeItem"/>.</value>
		public IIdentAttributeItem IdentAttributeItem
		{
			get { return this.identAttributeItem; }

			private set { this.identAttributeItem = value; }
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return this.name; }

			private set { this.name = value; }
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value
		{
			get { return this.value; }

			private set { this.value = value; }
		}

		/// <summary>
		/// Returns a value indicating if this instances Value is bigger or equal as the <see cref="IDeviceIdentificationItem.Value"/> given.
		/// </summary>
		/// <param name="identificationValue">The identification value the value should be compared to.</param>
		/// <returns><c>true</c> if this instance has the same or a greater value as the given identification value.</returns>
		public bool IsValueBiggerOrEqualAsInteger(IDeviceIdentificationItem identificationValue)
		{
			// False covers null or unparsable input on either side as well as a smaller value, so
			// false does not mean "smaller".
			if (identificationValue == null)
			{
				return false;
			}
			else if (this.Value == null || identificationValue.Value == null)
			{
				return false;
			}
			else
			{
				long ownDeviceIdentificationItem;
				// Compared as numbers, not text: "10" against "9" gives true here, though "10"
				// sorts before "9" as a string. Invariant culture with NumberStyles.Integer
				// accepts surrounding whitespace and a leading sign, but no separators, hex or
				// decimals. Values outside the long range fail to parse and give false.
				if (!long.TryParse(this.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ownDeviceIdentificationItem))
				{
					return false;
				}

				long comparableDeviceIdentificationItem;
				if (!long.TryParse(identificationValue.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out comparableDeviceIdentificationItem))
				{
					return false;
				}

				return ownDeviceIdentificationItem >= comparableDeviceIdentificationItem;
			}
		}

		/// <summary>
		/// Returns a value indicating if this instances Value is bigger or equal as the <see cref="IDeviceIdentificationItem.Value"/> given.
		/// </summary>
		/// <param name="identificationValue">The identification value the value should be compared to.</param>
		/// <returns><c>true</c> if this instance has the same or a greater value as the given identification value.</returns>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Int32.TryParse(System.String,System.Globalization.NumberStyles,System.IFormatProvider,System.Int32@)", Justification = "OK here.")]
		public bool IsValueBiggerOrEqualAsVersion(IDeviceIdentificationItem identificationValue)
		{
			if (identificationValue == null)
			{
				return false;
			}
			else if (this.Value == null || identificationValue.Value == null)
			{
				return false;
			}
			else
			{
				// Match finds the first version-like run anywhere in the string, so text around it
				// is ignored.
				var regEx = new Regex(@"(?<major>\d+).(?<minor>\d+)\.(?<build>\d+)(\.(?<revision>\d+))?");

				var ownDeviceIdentificationItem = regEx.Match(this.Value);
				var comparableDeviceIdentificationItem = regEx.Match(identificationValue.Value);

				// If either string holds no version, the result is false.
				if (ownDeviceIdentificationItem.Success && comparableDeviceIdentificationItem.Success)
				{
					int ownMajor;
					int ownMinor;
					int ownBuild;
					int ownRevision;
					int.TryParse(ownDeviceIdentificationItem.Groups["major"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ownMajor);
					int.TryParse(ownDeviceIdentificationItem.Groups["minor"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ownMinor);
					int.TryParse(ownDeviceIdentificationItem.Groups["build"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ownBuild);
					int.TryParse(ownDeviceIdentificationItem.Groups["revision"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ownRevision);

					int otherMajor;
					int otherMinor;
					int otherBuild;
					int otherRevision;
					int.TryParse(comparableDeviceIdentificationItem.Groups["major"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out otherMajor);
					int.TryParse(comparableDeviceIdentificationItem.Groups["minor"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out otherMinor);
					int.TryParse(comparableDeviceIdentificationItem.Groups["build"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out otherBuild);
					int.TryParse(comparableDeviceIdentificationItem.Groups["revision"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out otherRevision);

					// Components are digits only or 0, so they are never negative, which the
					// Version constructor would reject.
					var ownVersion = new Version(ownMajor, ownMinor, ownBuild, ownRevision);
					var comparableVersion = new Version(otherMajor, otherMinor, otherBuild, otherRevision);

					return ownVersion >= comparableVersion;
				}

				return false;
			}
		}

		/// <summary>
		/// Matches the specified <see cref="IDeviceIdentificationItem" /> to this instance.
		/// </summary>
		/// <param name="itemToCheck">The item to check.</param>
		/// <exception cref="System.ArgumentNullException">itemToCheck was <c>null</c>.</exception>
		public bool Match(IDeviceIdentificationItem itemToCheck)
		{
			if (itemToCheck == null)
			{
				throw new ArgumentNullException("itemToCheck");
			}

			// Both sides are compared through their IIdentAttributeItem wrappers, which try the
			// match in both directions. An item without one (a DTM type lacking that value) never
			// matches, as in DeviceIdentificationItem.
			return (itemToCheck.IdentAttributeItem != null) && this.IdentAttributeItem.Match(itemToCheck.IdentAttributeItem);
		}

		/// <summary>
		/// Matches the specified identification attribute item to this instance.
		/// </summary>
		/// <param name="itemToCheck">The item to check.</param>
		public bool Match(IIdentAttributeItem itemToCheck)
		{
			return this.IdentAttributeItem.Match(itemToCheck);
		}
	}
}
