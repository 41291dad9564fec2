using System;
using System.Collections.ObjectModel;

using LANLAVAN.BRAMENO.Helpers;

using OEMFDTContainer.Runtime;


namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// Wrapper class for the FDT <see cref="IdentAttribute"/>.
    /// </summary>
    [CLSCompliant(false)]
    public class IdentAttributeItem : IIdentAttributeItem
    {
        #region Instance Fields

        private readonly IFdtContainerHost host;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentAttributeItem"/> class.
        /// </summary>
        /// <param name="host">The <see cref="IFdtContainerHost"/>.</param>
        /// <param name="runtimeFrameIdentAttribute">The <see cref="IdentAttribute"/> to be wrapped.</param>
        public IdentAttributeItem(IFdtContainerHost host, IdentAttribute runtimeFrameIdentAttribute)
        {
            this.host = host;
            this.RuntimeFrameIdentAttribute = runtimeFrameIdentAttribute;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the ident attribute has RegExp attributes.
        /// </summary>
        public bool HasRegExpAttributes
        {
            get
            {
                // CustomIdentValue is checked first, so its own answer wins. A
                // RegExpIdentAttribute always reports true; every other attribute type reports
                // false.
                var customIdentValue = this.RuntimeFrameIdentAttribute as CustomIdentValue;

                if (customIdentValue != null)
                {
                    return customIdentValue.HasRegexpAttributes();
                }

                var regExpIdentAttribute = this.RuntimeFrameIdentAttribute as RegExpIdentAttribute;

                if (regExpIdentAttribute != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a reference to the <see cref="IFdtContainerHost"/>.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Gets the name of the ident attribute.
        /// </summary>
        public string Name
        {
            get
            {
                var customIdentValue = this.RuntimeFrameIdentAttribute as CustomIdentValue;

                if (customIdentValue != null)
                {
                    return customIdentValue.Name;
                }

                // Only custom ident values have a name. Other types read as empty, and the setter
                // ignores the assigned value.
                return string.Empty;
            }

            set
            {
                if (this.RuntimeFrameIdentAttribute is CustomIdentValue)
                {
                    var customIdentValue = this.RuntimeFrameIdentAttribute as CustomIdentValue;

                    customIdentValue.Name = value;
                }
            }
        }

        /// <summary>
        /// Gets the specific name of the ident attribute.
        /// </summary>
        public ITranslatableString ProtocolSpecificName
        {
            get
            {
                // Only SimpleIdentAttribute has a protocol specific name. Other types read as an
                // empty string, and the setter ignores the value.
                if (this.RuntimeFrameIdentAttribute is SimpleIdentAttribute)
                {
                    var deviceIdentAttribute = this.RuntimeFrameIdentAttribute as SimpleIdentAttribute;

                    return new TranslatableString(deviceIdentAttribute.ProtocolSpecificName);
                }

                return new TranslatableString(string.Empty);
            }

            set
            {
                if (this.RuntimeFrameIdentAttribute is SimpleIdentAttribute)
                {
                    var deviceIdentAttribute = this.RuntimeFrameIdentAttribute as SimpleIdentAttribute;

                    // Assigning null stores an empty string. Otherwise the text from ToString is
                    // stored.
                    if (value != null)
                    {
                        deviceIdentAttribute.ProtocolSpecificName = value.ToString();
                    }
                    else
                    {
                        deviceIdentAttribute.ProtocolSpecificName = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the regular expressions currently stored in the IdentAttribute.
        /// </summary>
        public ReadOnlyCollection<string> RegularExpressions
        {
            get
            {
                if (this.RuntimeFrameIdentAttribute is CustomIdentValue)
                {
                    var customIdentValue = this.RuntimeFrameIdentAttribute as CustomIdentValue;

                    // Both wrappers are views over the runtime list rather than copies. They
                    // prevent writes through this property only.
                    var collection = new Collection<string>(customIdentValue.RegexAttributes.RegularExpressions);

                    return new ReadOnlyCollection<string>(collection);
                }

                if (this.RuntimeFrameIdentAttribute is RegExpIdentAttribute)
                {
                    var regExpIdentAttribute = this.RuntimeFrameIdentAttribute as RegExpIdentAttribute;

                    var collection = new Collection<string>(regExpIdentAttribute.RegularExpressions);

                    return new ReadOnlyCollection<string>(collection);
                }

                // Attribute types without regular expressions return null, not an empty
                // collection.
                return null;
            }
        }

        /// <summary>
        /// Gets the FDT Runtime IdentAttribute.
        /// </summary>
        public IdentAttribute RuntimeFrameIdentAttribute { get; private set; }

        /// <summary>
        /// Gets or sets the value of the ident attribute.
        /// </summary>
        public string Value
        {
            get
            {
                // A null runtime attribute reads as null and ignores writes. ToString then returns
                // null as well.
                if (this.RuntimeFrameIdentAttribute == null)
                {
                    return null;
                }

                return this.RuntimeFrameIdentAttribute.Value;
            }

            set
            {
                if (this.RuntimeFrameIdentAttribute == null)
                {
                    return;
                }

                this.RuntimeFrameIdentAttribute.Value = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Matches a <see cref="IIdentAttributeItem"/> to the current <see cref="RuntimeFrameIdentAttribute"/>.
        /// </summary>
        /// <param name="attributeItem">
        /// The <see cref="IIdentAttributeItem"/> to be matched.
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if the specified <see cref="IIdentAttributeItem"/> is matching the <see cref="RuntimeFrameIdentAttribute"/>, otherwise <b>false</b>.
        /// </returns>
        public bool Match(IIdentAttributeItem attributeItem)
        {
            if (attributeItem == null)
            {
                throw new ArgumentNullException("attributeItem");
            }

            if (this.RuntimeFrameIdentAttribute == null)
            {
                return false;
            }

            // Matching is tried in both directions, and either one succeeding counts as a match.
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
        /// Returns a string that represents the value of <see cref="IdentAttributeItem"/>.
        /// </summary>
        /// <returns>
        /// The value of <see cref="IIdentAttributeItem"/>.
        /// </returns>
        public override string ToString()
        {
            return this.Value;
        }

        #endregion
    }
}
