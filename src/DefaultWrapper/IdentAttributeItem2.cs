#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Fdt.Dtm;

#endregion

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	/// <summary>
	/// Represents a identification attribute item, for example an EDD-name.
	/// </summary>
	[CLSCompliant(false)]
	public class IdentAttributeItem2 : IIdentAttributeItem
	{
		private DeviceScanValue deviceScanValue;
		private string name;
		private OEMFDTContainer.Runtime.IdentAttribute runtimeFrameIdentAttribute;

		/// <summary>
		/// Initializes a new instance of the <see cref="IdentAttributeItem2"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="deviceScanValue">The device scan value.</param>
		public IdentAttributeItem2(string name, DeviceScanValue deviceScanValue)
		{
			// The runtime attribute is built once here from the scan value's name and value at
			// this moment. Later writes through ProtocolSpecificName or Value change the scan
			// value but not this attribute, so Match keeps comparing the construction-time values.
			this.Name = name;

			if (deviceScanValue != null)
			{
				// Argument order is protocol-specific name, value, then this item's name.
				this.RuntimeFrameIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(deviceScanValue.ProtocolSpecificName, deviceScanValue.Value, name);
			}
			else
			{
				// Without a scan value there is nothing to compare, and Match then always returns
				// false.
				this.RuntimeFrameIdentAttribute = null;
			}

			this.DeviceScanValue = deviceScanValue;
		}

		/// <summary>
		/// Gets or sets the device scan value.
		/// </summary>
		/// <value>The device scan value.</value>
		public DeviceScanValue DeviceScanValue
		{
			get { return this.deviceScanValue; }
			set { this.deviceScanValue = value; }
		}
		
		/// <summary>
		/// Gets a value indicating if there are any regular expressions available.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance has reg exp attributes; otherwise, <c>false</c>.
		/// </value>
		[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "OK here.")]
		public bool HasRegExpAttributes
		{
			// Always false. RegularExpressions returns null, not an empty collection, to go with
			// it.
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Gets or sets the protocol specific name.
		/// </summary>
		/// <value>The protocol specific name.</value>
		public LANLAVAN.BRAMENO.ITranslatableString ProtocolSpecificName
		{
			get
			{
				if (this.DeviceScanValue != null)
				{
					return new LANLAVAN.BRAMENO.Helpers.TranslatableString(this.DeviceScanValue.ProtocolSpecificName);
				}

				// An empty name is returned rather than null when there is no scan value.
				return new LANLAVAN.BRAMENO.Helpers.TranslatableString(string.Empty);
			}

			set
			{
				// Writes are silently dropped when there is no scan value.
				if (this.DeviceScanValue == null)
				{
					return;
				}

				// A null name is stored as an empty string.
				if (value != null)
				{
					this.DeviceScanValue.ProtocolSpecificName = value.ToString();
				}
				else
				{
					this.DeviceScanValue.ProtocolSpecificName = string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets the list of regular expressions that are available.
		/// </summary>
		/// <value>The regular expressions.</value>
		public ReadOnlyCollection<string> RegularExpressions
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the runtime frame identifications attribute.
		/// </summary>
		/// <value>The runtime frame ident attribute.</value>
		public OEMFDTContainer.Runtime.IdentAttribute RuntimeFrameIdentAttribute
		{
			get { return this.runtimeFrameIdentAttribute; }

			private set { this.runtimeFrameIdentAttribute = value; }
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value
		{
			get
			{
				// Null when there is no scan value. ToString passes this null through.
				if (this.DeviceScanValue == null)
				{
					return null;
				}

				return this.DeviceScanValue.Value;
			}

			set
			{
				if (this.DeviceScanValue == null)
				{
					return;
				}

				this.DeviceScanValue.Value = value;
			}
		}

		/// <summary>
		/// Matches the specified Attribute item to another Attribute item.
		/// </summary>
		/// <param name="attributeItem">The Attribute item.</param>
		/// <exception cref="System.ArgumentNullException">attributeItem was <c>null</c>.</exception>
		public bool Match(IIdentAttributeItem attributeItem)
		{
			if (attributeItem == null)
			{
				throw new ArgumentNullException("attributeItem");
			}

			if (this.RuntimeFrameIdentAttribute == null || attributeItem.RuntimeFrameIdentAttribute == null)
			{
				return false;
			}

			// Matching is tried in both directions, so the items match if either runtime attribute
			// accepts the other.
			if (attributeItem.RuntimeFrameIdentAttribute.Match(this.RuntimeFrameIdentAttribute))
			{
				return true;
			}

			if (this.RuntimeFrameIdentAttribute.Match(attributeItem.RuntimeFrameIdentAttribute))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns a <see cref="String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="String" /> that represents this instance.</returns>
		public override string ToString()
		{
			return this.Value;
		}
	}
}
