/*
 * Holds three limits on the number of communication, gateway and device DTMs in a network topology
 * and announces every real change to them. Each setter ignores a value equal to the current one.
 * Otherwise it logs the new value at Debug level, stores it and raises ConfigurationChanged
 * through OnConfigurationChanged.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultHost
{
    using System;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using log4net;
    using System.Globalization;
    using System.Reflection;

    [CLSCompliant(false)]
    public class FdtTopologyConfiguration : IFdtTopologyConfiguration
    {
        #region Fields (4)

        private readonly IFdtContainerHost host;
        private long commDtmLimit;
        private long deviceDtmLimit;
        private long gatewayDtmLimit;

        #endregion Fields (4)

        #region Events (1)

        /// <summary>
        /// Raised synchronously on the thread that changed a limit, once per changed property.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        #endregion Events (1)

        #region Constructors (1)

        public FdtTopologyConfiguration(IFdtContainerHost host)
        {
            this.host = host;

            // The fields start at 0, so these assignments go through the setters' change path; no
            // handler can be attached yet, so only the Debug log shows them.
            this.CommDtmLimit = long.MaxValue;
            this.GatewayDtmLimit = long.MaxValue;
            this.DeviceDtmLimit = long.MaxValue;
        }

        #endregion Constructors (1)

        #region Properties (4)

        public long CommDtmLimit
        {
            get { return this.commDtmLimit; }
            set
            {
                // Equal values are ignored: setting CommDtmLimit to 10 twice logs and raises the
                // event once.
                if (this.commDtmLimit != value)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        var information = string.Format(CultureInfo.CurrentUICulture, Resources.SettingLimitOfCommunicationDtmsInNetworkTopologyTo_, value);
                        Logger.Debug(information);
                    }

                    // The field is assigned before the event fires so that handlers reading the
                    // property see the new limit.
                    this.commDtmLimit = value;
                    this.OnConfigurationChanged();
                }
            }
        }

        public long DeviceDtmLimit
        {
            get { return this.deviceDtmLimit; }
            set
            {
                if (this.deviceDtmLimit != value)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        var information = string.Format(CultureInfo.CurrentUICulture, Resources.SettingLimitOfDeviceDtmsInNetworkTopologyTo_, value);
                        Logger.Debug(information);
                    }

                    this.deviceDtmLimit = value;
                    this.OnConfigurationChanged();
                }
            }
        }

        public long GatewayDtmLimit
        {
            get { return this.gatewayDtmLimit; }
            set
            {
                if (this.gatewayDtmLimit != value)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        var information = string.Format(CultureInfo.CurrentUICulture, Resources.SettingLimitOfGatewayDtmsInNetworkTopologyTo_, value);
                        Logger.Debug(information);
                    }

                    this.gatewayDtmLimit = value;
                    this.OnConfigurationChanged();
                }
            }
        }

        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        #endregion Properties (4)

        #region Methods (1)

        // Protected Methods (1) 

        protected void OnConfigurationChanged()
        {
            // This Debug message is written once per change, in addition to the setter's message
            // with the new value.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(Resources.TheConfigurationOfTheFdtTopologyHasChanged);
            }

            // The handler is copied to a local first so that an unsubscribe on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            var handler = this.ConfigurationChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion Methods (1)

        #region Logging

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
