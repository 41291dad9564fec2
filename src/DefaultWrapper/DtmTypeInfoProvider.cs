/*
 * Wraps a runtime-frame TypeInfoProvider so that it can be used through IDtmTypeInfoProvider. Most
 * properties pass the runtime value straight through. Collections that may be null come back as
 * empty read-only collections instead. Variants and help infos are wrapped once through
 * Host.WrapperFactory and cached in fields, and each later read returns a fresh read-only view
 * over the same cached list. Failures while reading the device icon or the variants are logged at
 * debug level, and the caller gets null or a possibly partial list instead of an exception. Nearly
 * every member is virtual, and the internal getters read RuntimeFrameTypeInfoProvider, so an
 * override of that property redirects those getters as well.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Properties;
using Fdt;
using Fdt.Deployment;
using Fdt.Dtm;
using log4net;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Exceptions;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmTypeInfoProvider : IDtmTypeInfoProvider
    {
        /// <summary>
        /// Logging facility of this class.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The root-object of the FDT Domain Model.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// The runtime frame instance contained by this instance.
        /// </summary>
        private readonly TypeInfoProvider runtimeFrameTypeInfoProvider;

        /// <summary>
        /// Cache for FdtVariants on first use only.
        /// </summary>
        private Collection<IFdt12XDeviceTypeVariant> fdt12XDeviceTypeVariants;

        /// <summary>
        /// Cache for HelpInfos on first use only.
        /// </summary>
        private Collection<IHelpInfo> helpInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmTypeInfoProvider"/> class.
        /// </summary>
        /// <param name="host">The root object of the domain model.</param>
        /// <param name="runtimeFrameTypeInfoProvider">The RuntimeFrame instance contained by this instance.</param>
        public DtmTypeInfoProvider(IFdtContainerHost host, TypeInfoProvider runtimeFrameTypeInfoProvider)
        {
            // The host is stored without a check; its WrapperFactory is what builds the variant
            // and help-info wrappers on their first read.
            this.host = host;
            this.runtimeFrameTypeInfoProvider = runtimeFrameTypeInfoProvider;
        }

        #region Implementation of IDtmTypeInfoProvider

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual ReadOnlyCollection<DeviceClassification> Classifications
        {
            get
            {
                // A null array from the runtime frame becomes an empty collection, so callers can
                // enumerate without a null check. The runtime getter is called twice on the
                // non-null path.
                if (runtimeFrameTypeInfoProvider.Classifications == null)
                {
                    return new ReadOnlyCollection<DeviceClassification>(new DeviceClassification[0]);
                }
                // ReadOnlyCollection wraps the array instead of copying it, so later changes to
                // that array show through this view.
                return new ReadOnlyCollection<DeviceClassification>(runtimeFrameTypeInfoProvider.Classifications);
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string ClassificationsAsString
        {
            get
            {
                // This reads the virtual property, so an override of Classifications also changes
                // the string built here.
                var classifications = this.Classifications;
                var result = new StringBuilder();
                // The flag puts the delimiter only between ids. For ids A, B and C the result is
                // A, delimiter, B, delimiter, C; with no classifications it is an empty string.
                var first = true;
                foreach (var classification in classifications)
                {
                    if (!first)
                    {
                        result.Append(Resources.ClassificationDelimiter);
                    }
                    result.Append(classification.Id);
                    first = false;

                }
                return result.ToString();
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual global::Fdt.Dtm.DatasetFormat CurrentDataSetFormat
        {
            get
            {
                return runtimeFrameTypeInfoProvider.CurrentDataSetFormat;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual Icon DeviceIcon
        {
            get
            {
                // Only RuntimeFrameException and ArgumentException are turned into a null result;
                // any other exception type still reaches the caller.
                try
                {
                    return runtimeFrameTypeInfoProvider.DeviceIcon;
                }
                catch (RuntimeFrameException runtimeFrameException)
                {
                    // The message is formatted only when debug logging is on. It includes Name,
                    // which reads the runtime frame again.
                    if (Logger.IsDebugEnabled)
                    {
                        var message =
                            ExceptionHelper.BuildExceptionMessage(
                                                string.Format(
                                                    CultureInfo.CurrentUICulture,
                                                    Resources.CannotGetDeviceIconOfDtmTypeInfoProvider_Exception_,
                                                    this.Name,
                                                    runtimeFrameException.Message),
                                                runtimeFrameException);
                        Logger.Debug(message);
                    }

                    // Callers must treat a null icon as "no icon available" rather than as an
                    // error.
                    return null;
                }
                catch (ArgumentException argumentException)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        var message =
                            ExceptionHelper.BuildExceptionMessage(
                                                string.Format(
                                                    CultureInfo.CurrentUICulture,
                                                    Resources.CannotGetDeviceIconOfDtmTypeInfoProvider_Exception_,
                                                    this.Name,
                                                    argumentException.Message),
                                                argumentException);
                        Logger.Debug(message);
                    }
                    // This follows the same path as the RuntimeFrameException case: the failure is
                    // logged at debug level and the caller gets null.
                    return null;
                }
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual string DtmDeviceTypeDate
        {
            get { return runtimeFrameTypeInfoProvider.Date; }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual DtmCategory DtmType
        {
            get
            {
                return runtimeFrameTypeInfoProvider.DTMType;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual ReadOnlyCollection<IFdt12XDeviceTypeVariant> Fdt12XDeviceTypeVariants
        {
            get
            {
                // The list is built on the first read only; later reads reuse it even if the
                // runtime frame's variants change afterwards.
                if (fdt12XDeviceTypeVariants == null)
                {
                    // The field is assigned before the loop runs. If an exception stops the loop,
                    // the partly filled list stays cached and the remaining variants are never
                    // retried.
                    fdt12XDeviceTypeVariants = new Collection<IFdt12XDeviceTypeVariant>();
                    try
                    {
                        // This reads the virtual RuntimeFrameTypeInfoProvider property rather than
                        // the field, so an override of that property is honoured here.
                        foreach (var variant in RuntimeFrameTypeInfoProvider.Fdt12XDeviceTypeVariants)
                        {
                            // Each runtime variant is wrapped by the host's factory, so the caller
                            // sees only the wrapper interface.
                            fdt12XDeviceTypeVariants.Add(Host.WrapperFactory.CreateFdt12XDeviceTypeVariant(variant));
                        }
                    }
                    catch (RuntimeFrameException runtimeFrameException)
                    {
                        // After this log the exception is swallowed, and the getter goes on to
                        // return whatever was cached before the failure.
                        if (Logger.IsDebugEnabled)
                        {
                            var message = ExceptionHelper.BuildExceptionMessage(
                                                String.Format(
                                                    CultureInfo.CurrentUICulture,
                                                    Resources.CannotGetFdt12XDeviceTypeVariantsOfDtmTypeInfoProvider_Exception_,
                                                    this.Name,
                                                    runtimeFrameException.Message),
                                                runtimeFrameException);
                            Logger.Debug(message);
                        }
                    }
                    catch (NullReferenceException nullReferenceException)
                    {
                        // A null variant sequence makes foreach throw NullReferenceException,
                        // which lands here; the result is then an empty cached list.
                        if (Logger.IsDebugEnabled)
                        {
                            var message = ExceptionHelper.BuildExceptionMessage(
                                                    String.Format(
                                                        CultureInfo.CurrentUICulture,
                                                        Resources.CannotGetFdt12XDeviceTypeVariantsOfDtmTypeInfoProvider_Exception_,
                                                        this.Name,
                                                        nullReferenceException.Message),
                                                    nullReferenceException);
                            Logger.Debug(message);
                        }
                    }
                }
                // Each call returns a new read-only view over the same cached list, so callers
                // cannot add to or remove from the cache.
                return new ReadOnlyCollection<IFdt12XDeviceTypeVariant>(fdt12XDeviceTypeVariants);
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual ReadOnlyCollection<IHelpInfo> HelpInfos
        {
            get
            {
                // Help infos use the same build-once cache as the variants, but no exception is
                // caught here.
                if (helpInfos == null)
                {
                    helpInfos = new Collection<IHelpInfo>();
                    // A null HelpInfos array from the runtime frame leaves the cache empty. If the
                    // factory throws, the partly filled list stays cached, because the field was
                    // assigned before the loop.
                    if (RuntimeFrameTypeInfoProvider.HelpInfos != null)
                    {
                        foreach (var helpInfo in RuntimeFrameTypeInfoProvider.HelpInfos)
                        {
                            helpInfos.Add(Host.WrapperFactory.CreateHelpInfo(helpInfo));
                        }
                    }
                }
                return new ReadOnlyCollection<IHelpInfo>(helpInfos);
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return host;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual Guid Id
        {
            get
            {
                return runtimeFrameTypeInfoProvider.ID;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return runtimeFrameTypeInfoProvider.Name;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual ReadOnlyCollection<BusCategory> RequiredProtocols
        {
            get
            {
                // The runtime value is read once into a local variable, so the null check and the
                // wrapping both use the same array.
                var runtimeFrameRequiredProtocols = RuntimeFrameTypeInfoProvider.RequiredProtocols;
                if (runtimeFrameRequiredProtocols != null)
                {
                    return new ReadOnlyCollection<BusCategory>(runtimeFrameRequiredProtocols);
                }
                // With no required protocols, callers get an empty collection rather than null.
                return new ReadOnlyCollection<BusCategory>(new BusCategory[0]);
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame instance.
        /// </summary>
        /// <value>The RuntimeFrame instance.</value>
        public virtual OEMFDTContainer.Runtime.TypeInfoProvider RuntimeFrameTypeInfoProvider
        {
            get
            {
                return runtimeFrameTypeInfoProvider;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual ReadOnlyCollection<DatasetFormat> SupportedDataSetFormats
        {
            get
            {
                // This uses the same null-to-empty mapping as the protocol lists; a non-null array
                // is wrapped without copying.
                var runtimeFrameSupportedDataSetFormats = RuntimeFrameTypeInfoProvider.SupportedDataSetFormats;
                if (runtimeFrameSupportedDataSetFormats != null)
                {
                    return new ReadOnlyCollection<DatasetFormat>(runtimeFrameSupportedDataSetFormats);
                }
                return new ReadOnlyCollection<DatasetFormat>(new DatasetFormat[0]);
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual Version SupportedFdtVersion
        {
            get
            {
                // The runtime version is read once and then split into its parts.
                var runtimeFrameVersion = runtimeFrameTypeInfoProvider.SupportedFDTVersion;
                // Release goes into the fourth (Revision) slot of System.Version, so runtime parts
                // 1, 2, 3, 4 become Version 1.2.3.4. System.Version throws
                // ArgumentOutOfRangeException if any part is negative.
                var version = new Version(
                        runtimeFrameVersion.Major,
                        runtimeFrameVersion.Minor,
                        runtimeFrameVersion.Build,
                        runtimeFrameVersion.Release);
                return version;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual ReadOnlyCollection<BusCategory> SupportedProtocols
        {
            get
            {
                // Supported protocols follow the same pattern as the required protocols: null
                // becomes an empty collection.
                var runtimeFrameSupportedProtocols = RuntimeFrameTypeInfoProvider.SupportedProtocols;
                if (runtimeFrameSupportedProtocols != null)
                {
                    return new ReadOnlyCollection<BusCategory>(runtimeFrameSupportedProtocols);
                }
                return new ReadOnlyCollection<BusCategory>(new BusCategory[0]);
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual string Vendor
        {
            get
            {
                return runtimeFrameTypeInfoProvider.Vendor;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public virtual string Version
        {
            get
            {
                return runtimeFrameTypeInfoProvider.Version;
            }
        }
        #endregion
    }
}
