using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using LANLAVAN.BRAMENO.EventArguments;

namespace LANLAVAN.BRAMENO.Fsm
{
    /// <summary>
    /// The named one-shot timers of a <see cref="FiniteStateMachine"/>. Names are compared ignoring
    /// case. An elapsed timer is handed to the state machine, which passes it to its current state.
    /// </summary>
    public class TimerHandler : IDisposable
    {
        private readonly Dictionary<string, NamedTimer> timers = new Dictionary<string, NamedTimer>(StringComparer.OrdinalIgnoreCase);

        private readonly Action<TimerEventArgs> elapsed;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerHandler"/> class.
        /// </summary>
        /// <param name="elapsed">Called with the timer's name when a started timer elapses.</param>
        internal TimerHandler(Action<TimerEventArgs> elapsed)
        {
            this.elapsed = elapsed;
        }

        /// <summary>
        /// Gets a copy of the names of the timers, so that timers can be killed while the names are enumerated.
        /// </summary>
        public IEnumerable<string> Names
        {
            get
            {
                lock (this.timers)
                {
                    return this.timers.Keys.ToList();
                }
            }
        }

        /// <summary>
        /// Creates a one-shot timer; a timer of the same name is replaced.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        /// <param name="dueTime">The time until it elapses.</param>
        /// <param name="properties">The properties kept with the timer.</param>
        /// <param name="autoStart">Whether the timer starts at once.</param>
        public void CreateTimer(string name, TimeSpan dueTime, PropertyCollection properties, bool autoStart)
        {
            var namedTimer = new NamedTimer { Name = name, Properties = properties };
            namedTimer.Timer = new Timer(this.OnElapsed, namedTimer, Timeout.Infinite, Timeout.Infinite);
            lock (this.timers)
            {
                this.KillTimer(name);
                this.timers.Add(name, namedTimer);
                if (autoStart)
                {
                    namedTimer.Timer.Change(dueTime, Timeout.InfiniteTimeSpan);
                }
            }
        }

        /// <summary>
        /// Gets whether a timer of the name exists.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        /// <returns><c>true</c> if the timer exists.</returns>
        public bool ContainsTimer(string name)
        {
            lock (this.timers)
            {
                return name != null && this.timers.ContainsKey(name);
            }
        }

        /// <summary>
        /// Gets the properties kept with a timer.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        /// <returns>The properties, or an empty collection if there is no such timer.</returns>
        public PropertyCollection GetTimerElapseProperties(string name)
        {
            lock (this.timers)
            {
                NamedTimer namedTimer;
                return this.timers.TryGetValue(name, out namedTimer) ? namedTimer.Properties : new PropertyCollection();
            }
        }

        /// <summary>
        /// Stops a timer; it stays known by its name.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        public void StopTimer(string name)
        {
            lock (this.timers)
            {
                NamedTimer namedTimer;
                if (this.timers.TryGetValue(name, out namedTimer))
                {
                    namedTimer.Stopped = true;
                    namedTimer.Timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Stops and removes a timer.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        public void KillTimer(string name)
        {
            lock (this.timers)
            {
                NamedTimer namedTimer;
                if (this.timers.TryGetValue(name, out namedTimer))
                {
                    namedTimer.Stopped = true;
                    namedTimer.Timer.Dispose();
                    this.timers.Remove(name);
                }
            }
        }

        /// <summary>
        /// Gets whether a timer of the name exists and has not been stopped.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        /// <returns><c>true</c> if the timer runs or has elapsed without being stopped.</returns>
        internal bool IsRunning(string name)
        {
            lock (this.timers)
            {
                NamedTimer namedTimer;
                return this.timers.TryGetValue(name, out namedTimer) && !namedTimer.Stopped;
            }
        }

        /// <summary>
        /// Kills all timers.
        /// </summary>
        public void Dispose()
        {
            foreach (string name in this.Names)
            {
                this.KillTimer(name);
            }
        }

        private void OnElapsed(object state)
        {
            var namedTimer = (NamedTimer)state;
            lock (this.timers)
            {
                NamedTimer current;
                if (namedTimer.Stopped || !this.timers.TryGetValue(namedTimer.Name, out current) || current != namedTimer)
                {
                    return;
                }
            }

            this.elapsed(new TimerEventArgs(namedTimer.Name, TimerEventType.Once));
        }

        private class NamedTimer
        {
            public string Name { get; set; }

            public PropertyCollection Properties { get; set; }

            public Timer Timer { get; set; }

            public bool Stopped { get; set; }
        }
    }
}
