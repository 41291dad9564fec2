/*
 * Checks that the listener turns each runtime log event type into a log4net level. It hangs an
 * in-memory appender on the listener's own logger, sends one event of each type and reads back the
 * levels the appender caught, then restores the repository settings so later tests see the logger
 * as before.
 */
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using OEMFDTContainer.Runtime.Callbacks;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultContext
{
    public class LogEventListenerTests
    {
        [Fact]
        public void RuntimeLogLevelsAreMappedToLog4NetLevels()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LogEventListener).Assembly);
            var logger = (Logger)hierarchy.GetLogger(typeof(LogEventListener).FullName);
            var appender = new MemoryAppender();
            logger.AddAppender(appender);
            logger.Level = Level.All;
            hierarchy.Root.Level = Level.Off;
            // log4net treats a repository that is not marked configured as disabled and drops
            // every event. The logger at All lets whatever level the listener picks reach the
            // appender.
            hierarchy.Configured = true;
            try
            {
                var listener = new LogEventListener(null);
                foreach (LogEventTypeEnum type in new[] { LogEventTypeEnum.OverviewDebug, LogEventTypeEnum.DetailDebug, LogEventTypeEnum.Warning, LogEventTypeEnum.Error, LogEventTypeEnum.Exception })
                {
                    listener.LogEvent(new LogEvent { Type = type, Source = "S", Message = "M" });
                }

                // Both debug kinds give Debug, and Exception gives Error just as Error does, so
                // five events yield five levels in send order.
                Assert.Equal(new[] { Level.Debug, Level.Debug, Level.Warn, Level.Error, Level.Error }, appender.GetEvents().Select(e => e.Level));
            }
            finally
            {
                // Undone in reverse order; a null level makes the logger inherit its level from
                // the hierarchy again.
                hierarchy.Configured = false;
                logger.RemoveAppender(appender);
                logger.Level = null;
            }
        }
    }
}
