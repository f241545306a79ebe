// Stand-in for the WMI event watcher of System.Management.dll, which Mono does not implement
// (it throws NotImplementedException). It reports only the unplugging of FTDI stand-in devices,
// as Win32_PnPEntity deletion events whose Caption names the COM port.

using System.Collections.Generic;
using System.Threading;
using FTD2XX_NET;

namespace System.Management
{
    /// <summary>
    /// Handles the EventArrived event of a ManagementEventWatcher.
    /// </summary>
    /// <param name="sender">The watcher.</param>
    /// <param name="e">The event.</param>
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    /// <summary>
    /// A WQL event query; the stand-in watcher ignores its text and reports device removals.
    /// </summary>
    public class WqlEventQuery
    {
        /// <summary>
        /// Creates the query.
        /// </summary>
        /// <param name="queryOrEventClassName">WQL query text.</param>
        public WqlEventQuery(string queryOrEventClassName)
        {
        }
    }

    /// <summary>
    /// A WMI object: a set of named property values.
    /// </summary>
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// Gives the value of the named property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public object this[string propertyName]
        {
            get
            {
                return this.properties[propertyName];
            }
        }

        /// <summary>
        /// Gives the value of the named property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>The value.</returns>
        public object GetPropertyValue(string propertyName)
        {
            return this.properties[propertyName];
        }
    }

    /// <summary>
    /// Data of the EventArrived event.
    /// </summary>
    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            this.NewEvent = newEvent;
        }

        /// <summary>
        /// The event object; its "TargetInstance" is the removed device.
        /// </summary>
        public ManagementBaseObject NewEvent { get; }
    }

    /// <summary>
    /// Watches for FTDI stand-in devices being unplugged.
    /// </summary>
    public class ManagementEventWatcher
    {
        private bool started;

        /// <summary>
        /// Creates the watcher.
        /// </summary>
        /// <param name="query">The event query (its text is not looked at).</param>
        public ManagementEventWatcher(WqlEventQuery query)
        {
        }

        /// <summary>
        /// Raised on a thread-pool thread when a device is unplugged.
        /// </summary>
        public event EventArrivedEventHandler EventArrived;

        /// <summary>
        /// Starts watching.
        /// </summary>
        public void Start()
        {
            if (!this.started)
            {
                this.started = true;
                FTDI.DeviceUnplugged += this.OnDeviceUnplugged;
            }
        }

        private void OnDeviceUnplugged(string portName)
        {
            ManagementBaseObject device = new ManagementBaseObject(new Dictionary<string, object>
            {
                { "Caption", "USB Serial Port (" + portName + ")" },
            });
            ManagementBaseObject deletion = new ManagementBaseObject(new Dictionary<string, object>
            {
                { "TargetInstance", device },
            });
            ThreadPool.QueueUserWorkItem(state => this.EventArrived?.Invoke(this, new EventArrivedEventArgs(deletion)));
        }
    }
}
