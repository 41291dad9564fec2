/*
 * Turns container log events into log4net entries. LogEvent maps each event type to a log4net
 * level and checks that the level is enabled. Only then does it format the event's source, message
 * and optional data, using one of two resource format strings read once in the constructor. Audit
 * trail notifications are accepted and ignored. All instances share one static logger named after
 * this class.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;
    using System.Globalization;
    using System.Reflection;
    using log4net;

    [CLSCompliant(false)]
    public class LogEventListener : ILogEventListener
    {
        #region Fields (3)

        private readonly IFdtContainerHost host;
        /// <summary>
        /// Format for events without Data; Source and Message are passed as its first two
        /// arguments.
        /// </summary>
        private readonly string logFormat;
        /// <summary>
        /// Format for events that carry Data; the Data array is passed as one third argument after
        /// Source and Message, not spread into separate arguments.
        /// </summary>
        private readonly string logFormatWithParameters;

        #endregion Fields (3)

        #region Constructors (1)

        public LogEventListener(IFdtContainerHost host)
        {
            this.host = host;
            this.logFormat = Properties.Resources.FdtContainerLogFormatSource_Message_;
            this.logFormatWithParameters = Properties.Resources.FdtContainerLogFormatWithParametersSource_Message_Parameters_;
        }

        #endregion Constructors (1)

        #region Properties (1)

        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        #endregion Properties (1)

        #region Methods (2)

        // Public Methods (2) 

        public void LogEvent(LogEvent eventData)
        {
            // A null event is rejected before its Type is read, which would otherwise throw
            // NullReferenceException.
            if (eventData == null)
            {
                throw new ArgumentNullException(nameof(eventData));
            }

            string information;

            switch (eventData.Type)
            {
                case LogEventTypeEnum.OverviewDebug:
                case LogEventTypeEnum.TraceDebug:
                case LogEventTypeEnum.LoggingDebug:
                case LogEventTypeEnum.DetailDebug:
                    // The enabled check comes before formatting, so no string is built when Debug
                    // output is off; all four debug event types share the Debug level.
                    if (Logger.IsDebugEnabled)
                    {
                        if (eventData.Data != null)
                        {
                            // Data must be an object[]; any other runtime type makes this cast
                            // throw InvalidCastException before anything is logged.
                            information = string.Format(CultureInfo.CurrentUICulture, this.logFormatWithParameters, eventData.Source, eventData.Message, (object[])eventData.Data);
                            Logger.Debug(information);
                        }
                        else
                        {
                            information = string.Format(CultureInfo.CurrentUICulture, this.logFormat, eventData.Source, eventData.Message);
                            Logger.Debug(information);
                        }
                    }
                    break;

                case LogEventTypeEnum.Warning:
                    if (Logger.IsWarnEnabled)
                    {
                        if (eventData.Data != null)
                        {
                            information = string.Format(CultureInfo.CurrentUICulture, this.logFormatWithParameters, eventData.Source, eventData.Message, (object[])eventData.Data);
                            Logger.Warn(information);
                        }
                        else
                        {
                            information = string.Format(CultureInfo.CurrentUICulture, this.logFormat, eventData.Source, eventData.Message);
                            Logger.Warn(information);
                        }
                    }
                    break;

                // Error and Exception events both go to the Error level as plain text, with no
                // exception object attached to the log entry.
                case LogEventTypeEnum.Error:
                case LogEventTypeEnum.Exception:
                    if (Logger.IsErrorEnabled)
                    {
                        if (eventData.Data != null)
                        {
                            information = string.Format(CultureInfo.CurrentUICulture, this.logFormatWithParameters, eventData.Source, eventData.Message, (object[])eventData.Data);
                            Logger.Error(information);
                        }
                        else
                        {
                            information = string.Format(CultureInfo.CurrentUICulture, this.logFormat, eventData.Source, eventData.Message);
                            Logger.Error(information);
                        }
                    }
                    break;

                // Any type not listed above, such as a number cast to the enum, throws with the
                // offending Type given as the actual value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(eventData), eventData.Type, Properties.Resources.InvalidTypeOfLogEventData);
            }
        }

        /// <summary>
        /// Audit trail events are accepted and discarded without logging.
        /// </summary>
        public void NotifyAuditTrail(AuditTrailEvent eventData)
        {
            // No code in the FDT Container
        }

        #endregion Methods (2)

        #region Logging

        /// <summary>
        /// Created once for the type; the declaring type found through reflection is this class, so
        /// the logger carries its name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
