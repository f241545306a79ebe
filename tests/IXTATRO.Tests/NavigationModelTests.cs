/*
 * Checks NavigationModel through its public members: a new model reports NaN, DateTime.MinValue,
 * Gsa.Mode.NotAvailable and no satellites; FixModeChanged fires only on a real change; partial
 * location updates keep earlier values; satellite lists are replaced or extended per satellite
 * system; and used marks carry over to later lists. Each test builds satellite arrays with
 * Satellites and reads the model back through InView or Used. Both helpers sort, so the assertions
 * do not depend on the model's own order. Events are awaited through ManualResetEventSlim, so the
 * tests still pass if handlers run on another thread.
 */
namespace NMEA.Tests
{
    using System;
    using System.Linq;
    using System.Threading;
    using NmeaParser.Nmea;
    using Xunit;
    using Sys = NMEA.SatelliteVehicle.SatelliteSystem;

    /// <summary>
    /// Tests the NavigationModel: unknown values at start, events, location updates and satellite lists.
    /// </summary>
    public class NavigationModelTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts with its own
        /// unset model and no handlers left by other tests.
        /// </summary>
        private readonly NavigationModel model = new NavigationModel();

        [Fact]
        public void NewModel_KnowsNoValue()
        {
            var location = this.model.Location;

            // The three DOP values are checked along with the location fields; every one must be
            // NaN until something sets it.
            var values = new[] { location.Latitude, location.Longitude, location.Altitude, location.Speed, location.Course, this.model.PositionDOP, this.model.HorizontalDOP, this.model.VerticalDOP };
            Assert.All(values, value => Assert.True(double.IsNaN(value)));
            Assert.Equal(DateTime.MinValue, this.model.UtcDateTime);
            Assert.Equal(Gsa.Mode.NotAvailable, this.model.FixMode);
            Assert.Empty(this.model.GetSatelliteInformation());
        }

        [Fact]
        public void FixModeChanged_IsRaisedOnceOnAChange()
        {
            // The handler may run on another thread, so the count is raised with Interlocked and
            // read with Volatile.Read, and the signal tells the test when the first call has
            // arrived.
            int raised = 0;
            using (var signal = new ManualResetEventSlim())
            {
                this.model.FixModeChanged += (sender, e) =>
                {
                    Interlocked.Increment(ref raised);
                    signal.Set();
                };

                // Setting the value the model already holds must not raise the event; only the
                // change to Fix3D on the next line counts.
                this.model.FixMode = Gsa.Mode.NotAvailable;
                this.model.FixMode = Gsa.Mode.Fix3D;
                Assert.True(signal.Wait(5000));
                // Repeating Fix3D is no change; the short sleep gives a second, unwanted event
                // time to arrive before the count is checked.
                this.model.FixMode = Gsa.Mode.Fix3D;
                Thread.Sleep(300);

                Assert.Equal(1, Volatile.Read(ref raised));
                Assert.Equal(Gsa.Mode.Fix3D, this.model.FixMode);
            }
        }

        [Fact]
        public void LocationUpdates_KeepWhatTheyDoNotSet()
        {
            this.model.UpdateLocation(48.1, 11.5, 520.0);
            // The test expects course 90 and speed 10 back from (90.0, 36.0), so the 36 comes back
            // divided by 3.6.
            this.model.UpdateDirection(90.0, 36.0);
            var location = this.model.Location;
            NmeaParserTests.Near(new[] { 48.1, 11.5, 520.0, 10.0, 90.0 }, location.Latitude, location.Longitude, location.Altitude, location.Speed, location.Course);

            // The two-argument overload changes only latitude and longitude; altitude 520, speed
            // and course must stay as they were.
            this.model.UpdateLocation(48.2, 11.6);
            location = this.model.Location;
            NmeaParserTests.Near(new[] { 48.2, 11.6, 520.0, 10.0, 90.0 }, location.Latitude, location.Longitude, location.Altitude, location.Speed, location.Course);
        }

        [Fact]
        public void UpdateSatelliteInformation_KeepsSatellitesPerSystem()
        {
            // The third argument true starts a new list for that system and false adds to it; the
            // fourth says whether the update is complete. Gps {1, 2}, then Glonass {65}, then 3
            // added to Gps gives four satellites.
            this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 1, 2), Sys.Gps, true, false);
            this.model.UpdateSatelliteInformation(Satellites(Sys.Glonass, 65), Sys.Glonass, true, false);
            this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 3), Sys.Gps, false, false);
            Assert.Equal(new[] { "Glonass 65", "Gps 1", "Gps 2", "Gps 3" }, this.InView());

            // A new Gps list replaces only the Gps satellites: 1, 2 and 3 go, and Glonass 65
            // stays.
            this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 4), Sys.Gps, true, false);
            Assert.Equal(new[] { "Glonass 65", "Gps 4" }, this.InView());
        }

        [Fact]
        public void SatelliteInfoChanged_IsRaisedOnlyWhenTheUpdateIsComplete()
        {
            using (var signal = new ManualResetEventSlim())
            {
                this.model.SatelliteInfoChanged += (sender, e) => signal.Set();

                this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 1), Sys.Gps, true, false);
                // No event may come while the last argument is false, so this 300 ms wait must
                // time out.
                Assert.False(signal.Wait(300));
                this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 2), Sys.Gps, false, true);
                Assert.True(signal.Wait(5000));
            }
        }

        [Fact]
        public void UpdateUsedSatellites_MarksPresentAndLaterSatellites()
        {
            this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 1, 2, 3), Sys.Gps, true, false);
            this.model.UpdateUsedSatellites(new[] { 1, 3 });
            Assert.Equal(new[] { 1, 3 }, this.Used());

            // Marks are not cumulative: this call leaves only PRN 2 used.
            this.model.UpdateUsedSatellites(new[] { 2 });
            Assert.Equal(new[] { 2 }, this.Used());

            // The Gps list is replaced by new objects for PRNs 2 and 5, yet PRN 2 is still used
            // and 5 is not, so the mark follows the PRN rather than the object.
            this.model.UpdateSatelliteInformation(Satellites(Sys.Gps, 2, 5), Sys.Gps, true, false);
            Assert.Equal(new[] { 2 }, this.Used());
        }

        /// <summary>Creates one satellite, not used, per PRN number.</summary>
        private static SatelliteVehicle[] Satellites(Sys system, params int[] prns)
        {
            // Apart from PRN and system, every satellite gets the same fixed values, so tests can
            // tell satellites apart only by those two.
            return prns.Select(prn => new SatelliteVehicle(prn, 30, 120, 40, system)).ToArray();
        }

        /// <summary>Gets the satellites in view as "system PRN", sorted.</summary>
        private string[] InView()
        {
            // Ordinal order puts "Glonass" before "Gps", which matches the expected arrays.
            return this.model.GetSatelliteInformation().Select(sv => sv.System + " " + sv.PrnNumber).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Gets the PRN numbers of the satellites marked as used, sorted.</summary>
        private int[] Used()
        {
            // Only the used flag and the PRN count here; the system is ignored, so equal PRNs from
            // two systems would both appear.
            return this.model.GetSatelliteInformation().Where(sv => sv.UsedInNavivigation).Select(sv => sv.PrnNumber).OrderBy(prn => prn).ToArray();
        }
    }
}
