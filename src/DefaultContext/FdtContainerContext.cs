/*
 * Holds the services a container context hands out. The host is passed in at construction.
 * Environment, log listener and user information are created on first read through the host's
 * context factory and then cached. Attach binds a container and Detach unbinds it. While a
 * container is bound, the context follows its frame start and stop events. On those events it
 * subscribes to or unsubscribes from the runtime frame's progress and disposed events, which
 * derived classes handle by overriding the virtual hooks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    [CLSCompliant(false)]
    public class FdtContainerContext : IFdtContainerContext
    {
        private readonly IFdtContainerHost host;

        private IEnvironment environment;

        private IFdtContainer fdtContainer;

        private ILogEventListener logEventListener;

        private IUserInformation userInformation;

        public FdtContainerContext(IFdtContainerHost host)
        {
            this.host = host;
        }

        public IEnvironment Environment
        {
            // Created on first read through the host's context factory and cached, so later reads
            // return the same instance.
            get { return environment ?? (environment = Host.ContextFactory.CreateEnvironment()); }
        }

        public IFdtContainer FdtContainer
        {
            // Null until Attach binds a container, and null again after Detach.
            get { return fdtContainer; }
        }

        public IFdtContainerHost Host
        {
            get { return host; }
        }

        public ILogEventListener LogEventListener
        {
            get { return logEventListener ?? (logEventListener = Host.ContextFactory.CreateLogEventListener()); }
        }

        public string RuntimeFrameConfiguration
        {
            // Fetched from the host on every read; nothing is cached here.
            get { return Host.RuntimeFrameConfiguration.RuntimeFrameConfigurationXml; }
        }

        public IUserInformation UserInformation
        {
            // A value set here replaces the default; setting null makes the next read create a
            // fresh default.
            get { return userInformation ?? (userInformation = Host.ContextFactory.CreateDefaultUserInformation()); }
            set { userInformation = value; }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal void Attach(FdtContainer fdtContainerToAttach)
        {
            // Detach runs first and always leaves the field null, so attaching again drops the
            // previous container's handlers rather than stacking a second subscription.
            Detach();

            if (fdtContainer == null)
            {
                fdtContainer = fdtContainerToAttach;
                fdtContainer.FrameStarting += FdtContainerFrameStarting;
                fdtContainer.FrameStopped += FdtContainerFrameStopped;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal void Detach()
        {
            // Removes the same two handlers Attach added, then clears the reference so
            // FdtContainer reads null.
            if (fdtContainer != null)
            {
                fdtContainer.FrameStarting -= FdtContainerFrameStarting;
                fdtContainer.FrameStopped -= FdtContainerFrameStopped;
                fdtContainer = null;
            }
        }

        /// <summary>
        /// Empty hook for derived classes; it is subscribed only between a frame start and the
        /// matching frame stop.
        /// </summary>
        protected virtual void EventsDisposed(object sender)
        {
        }

        protected virtual void EventsProgress(object sender, ProgressEventArgs args)
        {
        }

        protected virtual void FdtContainerFrameStarting(object sender, EventArgs e)
        {
            // Each start adds these handlers once more, so a start must be matched by a stop to
            // keep a single subscription per event.
            fdtContainer.RuntimeFrame.Events.Progress += EventsProgress;
            fdtContainer.RuntimeFrame.Events.Disposed += EventsDisposed;
        }

        protected virtual void FdtContainerFrameStopped(object sender, EventArgs e)
        {
            fdtContainer.RuntimeFrame.Events.Progress -= EventsProgress;
            fdtContainer.RuntimeFrame.Events.Disposed -= EventsDisposed;
        }
    }
}
