/*
 * Shows a navigation model's state in a view and relays raw output lines to it. The constructor
 * subscribes handlers to the view's events, pushes the initial output flags and starts a
 * one-second timer. On each tick, UpdateLocationView reads position, motion, dilution of
 * precision, UTC time and fix mode from the model. It formats each value as text, or as the "No
 * fix" placeholder when the value is missing, and pushes the results to the view. View activation
 * restarts the timer and deactivation stops it; that timer field is shared with Dispose.
 */
using System;
using System.Device.Location;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using NmeaParser.Nmea;

namespace NMEA
{
    internal class NavigationPresenter : IDisposable
    {
        /// <summary>
        /// Timer period for UpdateLocationView, so the view is refreshed about once per second.
        /// </summary>
        private static readonly int intervalInMs = 1000;
        /// <summary>
        /// Placeholder shown for any value that the model reports as missing.
        /// </summary>
        private const string NO_FIX_STRING = "No fix";
        private readonly INavigationView navView;
        private readonly INavigationModel navigationModel;
        private bool addTimestamp;
        /// <summary>
        /// The fields and both flags must be set before InitializeNavigationView runs, because it
        /// sends those flags to the view straight away.
        /// </summary>
        public NavigationPresenter(INavigationView navView, INavigationModel navigationModel)
        {
            this.navView = navView;
            this.navigationModel = navigationModel;
            this.InterpreteOutputData = true;
            this.OutputEnabled = true;
            this.addTimestamp = true;
            this.InitializeNavigationView();
        }

        private void InitializeNavigationView()
        {
            this.navView.ShowLocatioOnMaps += ShowLocatioOnMaps;
            this.navView.ViewActivated += ViewActivated;
            this.navView.ViewDeactivated += ViewDeactivated;
            this.navView.ToggleInterpreteOutput += ToggleInterpreteOutput;
            this.navView.ToggleOutput += ToggleOutput;
            this.navView.CopySelectionToClipboard += CopySelectionToClipboard;
            this.navView.EnableNavOutput(this.OutputEnabled);
            this.navView.EnableNavInterpreteOutput(this.InterpreteOutputData);
            // Calling the handler directly starts the refresh timer without waiting for the view
            // to raise its own activation event.
            ViewActivated(this, EventArgs.Empty);
        }
        public bool OutputEnabled { get; private set; }
        public bool InterpreteOutputData { get; private set; }
        /// <summary>
        /// While output is disabled, lines are dropped, not buffered. With the timestamp on, a line
        /// "X" sent at 14:03:07.250 local time reaches the view as "[14:03:07.250] X".
        /// </summary>
        internal void NavOutput(string output)
        {
            if(this.OutputEnabled)
            {
                if (this.addTimestamp == true)
                {
                    this.navView.NavOutput(DateTime.Now.ToString("[HH:mm:ss.fff] ") + output);
                }
                else
                    this.navView.NavOutput(output);
            }
        }

        private void CopySelectionToClipboard(object sender, System.EventArgs e)
        {
            string dataToCopy = this.navView.GetSelectedNavigationOutput();
            Clipboard.SetData(DataFormats.StringFormat, dataToCopy);
        }

        private System.Timers.Timer updateTimer;
        private void ViewActivated(object sender, EventArgs e)
        {
            // Tears down any running timer first, so repeated activation leaves one timer running
            // instead of several.
            ViewDeactivated(sender, e);
            this.updateTimer = new System.Timers.Timer(intervalInMs);
            this.updateTimer.Elapsed += UpdateLocationView;
            // AutoReset keeps the timer firing every interval instead of once.
            this.updateTimer.AutoReset = true;
            this.updateTimer.Enabled = true;
        }

        private void ViewDeactivated(object sender, EventArgs e)
        {
            if (this.updateTimer != null)
            {
                this.updateTimer.Stop();
                this.updateTimer.Dispose();
                // Clearing the field makes a second deactivation a no-op and lets Dispose skip an
                // already disposed timer.
                this.updateTimer = null;
            }
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread because no SynchronizingObject is set, so the
        /// view's Show methods are called from that thread.
        /// </summary>
        private void UpdateLocationView(object sender, EventArgs e)
        {
            GeoCoordinate coord = this.navigationModel.Location;
            string longitude = NO_FIX_STRING;
            string latitude = NO_FIX_STRING;
            string altitude = NO_FIX_STRING;
            // GeoCoordinate uses NaN for unknown components. "N6" rounds to six decimals with the
            // current culture's separators, e.g. 12.3456789 becomes "12.345679°".
            if (!Double.IsNaN(coord.Longitude))
            {
                longitude = coord.Longitude.ToString("N6") + "°";
            }

            if (!Double.IsNaN(coord.Latitude))
            {
                latitude = coord.Latitude.ToString("N6") + "°";
            }

            if (!Double.IsNaN(coord.Altitude))
            {
                altitude = coord.Altitude.ToString() + "m";
            }

            string direction = NO_FIX_STRING;
            string speed = NO_FIX_STRING;

            if (!Double.IsNaN(coord.Course))
            {
                direction = coord.Course.ToString() + "°";
            }

            if (!Double.IsNaN(coord.Speed))
            {
                speed = coord.Speed.ToString("N6") + "m/s";
            }

            string verticalDop = NO_FIX_STRING;
            string horizontalDop = NO_FIX_STRING;
            string positionDpop = NO_FIX_STRING;
            if (!Double.IsNaN(this.navigationModel.VerticalDOP))
            {
                verticalDop = this.navigationModel.VerticalDOP.ToString();
            }

            if (!Double.IsNaN(this.navigationModel.HorizontalDOP))
            {
                horizontalDop = this.navigationModel.HorizontalDOP.ToString();
            }

            if (!Double.IsNaN(this.navigationModel.PositionDOP))
            {
                positionDpop = this.navigationModel.PositionDOP.ToString();
            }

            string linkQuality = NO_FIX_STRING;
            // Link quality is bucketed by position DOP with inclusive upper bounds. For 3.4, the
            // first two checks fail and "<= 5" gives "Good"; exactly 10 gives "Moderate", and 10.5
            // gives "Poor".
            if (!Double.IsNaN(this.navigationModel.PositionDOP))
            {
                if (this.navigationModel.PositionDOP <= 1)
                {
                    linkQuality = "Ideal";
                }
                else if (this.navigationModel.PositionDOP <= 2)
                {
                    linkQuality = "Excellent";
                }
                else if (this.navigationModel.PositionDOP <= 5)
                {
                    linkQuality = "Good";
                }
                else if (this.navigationModel.PositionDOP <= 10)
                {
                    linkQuality = "Moderate";
                }
                else
                {
                    linkQuality = "Poor";
                }
            }

            string positionDate = NO_FIX_STRING;
            string positionTime = NO_FIX_STRING;
            // DateTime.MinValue means the model has no time, so date and time both stay "No fix".
            if (this.navigationModel.UtcDateTime != DateTime.MinValue)
            {
                positionDate = this.navigationModel.UtcDateTime.ToLongDateString();
                positionTime = this.navigationModel.UtcDateTime.ToLongTimeString();
            }

            string fixMode = NO_FIX_STRING;
            // Any other Gsa.Mode value is shown by its enum member name.
            if (Gsa.Mode.NotAvailable != this.navigationModel.FixMode)
            {
                fixMode = Enum.GetName(typeof(Gsa.Mode), this.navigationModel.FixMode);
            }

            //set view data
            this.navView.ShowDOP(verticalDop, horizontalDop, positionDpop);
            this.navView.ShowLinkQuality(linkQuality);
            this.navView.ShowLocation(latitude, longitude, altitude);
            this.navView.ShowDirection(direction, speed);
            this.navView.ShowNumberOfSatellites(this.navigationModel.NumberOfSatellitesUsed);
            this.navView.ShowFixMode(fixMode);
            this.navView.ShowDateTime(positionDate, positionTime);
        }

        private void ToggleOutput(object sender, EventArgs e)
        {
            this.OutputEnabled = !this.OutputEnabled;
            this.navView.EnableNavOutput(this.OutputEnabled);
        }

        private void ToggleInterpreteOutput(object sender, EventArgs e)
        {
            this.InterpreteOutputData = !this.InterpreteOutputData;
            this.navView.EnableNavInterpreteOutput(this.InterpreteOutputData);
        }

        private void ShowLocatioOnMaps(object sender, EventArgs e)
        {
            // Does nothing unless both latitude and longitude are known.
            if (this.navigationModel != null)
            {
                GeoCoordinate coord = this.navigationModel.Location;
                if (!Double.IsNaN(coord.Latitude) && !Double.IsNaN(coord.Longitude))
                {
                    // The en-US culture forces a dot as the decimal separator, so the number stays
                    // valid in the query string whatever the user's locale. Each coordinate gets
                    // exactly twelve decimals.
                    string latitude = coord.Latitude.ToString("0.000000000000", new CultureInfo("en-US", false));
                    string longitude = coord.Longitude.ToString("0.000000000000", new CultureInfo("en-US", false));
                    try
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Append("https://maps.google.com/maps?q=");
                        if (latitude != string.Empty)
                        {
                            // "%2C" is a URL-encoded comma between the two coordinates. For
                            // latitude 51.5 and longitude -0.12, the query becomes
                            // q=51.500000000000%2C-0.120000000000.
                            stringBuilder.Append(latitude +"%2C");
                        }

                        if (longitude != string.Empty)
                        {
                            stringBuilder.Append(longitude);
                        }

                        // Hands the URL to Process.Start; any exception from building or opening
                        // it is reported through the view instead of propagating.
                        Process.Start(stringBuilder.ToString());
                    }
                    catch(Exception ex)
                    {
                        this.navView.ShowError("Error: Could not build maps link \n Exception: " + ex.Message.ToString());
                    }
                }
            }
        }

        private bool disposedValue;

        /// <summary>
        /// disposedValue makes repeated calls harmless. The timer is the only resource released
        /// here, and only when called with disposing true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    this.updateTimer?.Dispose();

                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Standard dispose pattern: the object is already cleaned up, so the finalizer need
            // not run.
            GC.SuppressFinalize(this);
        }
    }
}
