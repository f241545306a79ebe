/*
 * Drives the program end to end against a FakeModule listed as COM3. Each test connects, feeds
 * bytes through the module, and then polls the program's controls through ProgramRun until they
 * show the expected values. The NMEA and OSP inputs are built to give the same UTC date and time,
 * so one helper checks the Navigation tab for either protocol. A second helper compares the
 * Satellite grid as an unordered set of rows. The third test splits, pads and corrupts the input
 * to check that the reader joins fragments and drops bad data.
 */
namespace NMEA.Tests
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using NmeaParser.Nmea;
    using Xunit;

    /// <summary>
    /// Jobs 4 and 5: the module's NMEA or OSP stream fills the outputs and the Navigation and Satellite tabs; the framing rules behind them.
    /// </summary>
    public class StreamJobTests
    {
        /// <summary>
        /// The expected date and time labels are built from this culture's long patterns, so the
        /// view must use the same patterns whatever culture the test machine runs.
        /// </summary>
        private static readonly CultureInfo UsCulture = CultureInfo.CreateSpecificCulture("en-US");

        [Fact]
        public void NmeaStreamFillsOutputsNavigationAndSatellites()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                // Brought to the front on the UI thread before connecting, so the Satellite tab is
                // showing while its grid fills.
                ShowSatelliteTab(run);
                run.Connect();
                // 5207.1234,N is 52 degrees plus 7.1234 minutes, so 52 + 7.1234/60 = 52.118723°.
                // Likewise 00911.4321,E gives 9 + 11.4321/60 = 9.190535°, which is what the
                // Navigation check below expects.
                byte[] gga = FakeModule.Nmea("GPGGA,123519.00,5207.1234,N,00911.4321,E,1,08,0.9,120.5,M,46.9,M,,");
                // Two GPGSV parts (1 of 2 and 2 of 2) list five GPS satellites. Satellite 20 has
                // an empty SNR field and is expected with 0. The GLGSV adds 65 as a Glonass
                // satellite.
                byte[] gsv = FakeModule.Nmea("GPGSV,2,1,05,05,45,120,42,12,30,200,35,17,60,300,28,20,10,045,")
                    .Concat(FakeModule.Nmea("GPGSV,2,2,05,24,05,330,15"))
                    .Concat(FakeModule.Nmea("GLGSV,1,1,01,65,50,100,40")).ToArray();
                // The two GNGSA sentences of one fix together mark 5, 12 and 65 as used. The
                // expected 5.555556 m/s matches VTG's 20.0 km/h (20 / 3.6), whereas RMC's 10.8
                // knots would give 5.556 m/s.
                module.Send(gga
                    .Concat(FakeModule.Nmea("GNGSA,A,3,05,12,,,,,,,,,,,1.8,0.9,1.5"))
                    .Concat(FakeModule.Nmea("GNGSA,A,3,65,,,,,,,,,,,,1.8,0.9,1.5"))
                    .Concat(gsv)
                    .Concat(FakeModule.Nmea("GPRMC,123519.00,A,5207.1234,N,00911.4321,E,10.8,84.4,101226,,,A"))
                    .Concat(FakeModule.Nmea("GPVTG,84.4,T,,M,10.8,N,20.0,K,A")).ToArray());

                Assert.True(ProgramRun.WaitFor(() => run.ProtocolStatus == "Protocol: NMEA"));
                // The expected text is NmeaParser's own rendering of the GGA, which the program
                // prints after "RX: ".
                string interpretedGga = NmeaMessage.Parse(Encoding.ASCII.GetString(gga)).ToString();
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Any(line => line.EndsWith("RX: " + interpretedGga))));
                Assert.True(ProgramRun.WaitFor(() => run.Lines(run.NavigationView, "navigationRX").Any(line => line.EndsWith(interpretedGga))));

                // Fix3D follows from the GSA mode 3, and "8" from GGA's satellite field 08.
                AssertNavigationView(run, "52.118723°", "9.190535°", "120.5m", "84.4°", "5.555556m/s", "Fix3D", "8", "Excellent", new DateTime(2026, 12, 10, 12, 35, 19));
                // The link quality tool tip carries the GSA's position DOP, the first of its three
                // trailing values 1.8,0.9,1.5.
                Assert.Contains("Position DOP: 1.8", run.Ui(() => ProgramRun.Get<ToolTip>(run.NavigationView, "toolTipLinkQuality").GetToolTip(ProgramRun.Get<TextBox>(run.NavigationView, "textBoxLinkQuality"))));
                // Each row reads id|elevation|azimuth|SNR|constellation|used, in GSV's field
                // order; an azimuth of 045 is shown as 45.
                AssertSatelliteRows(run, "5|45|120|42|Gps|Y", "12|30|200|35|Gps|Y", "17|60|300|28|Gps|N", "20|10|45|0|Gps|N", "24|5|330|15|Gps|N", "65|50|100|40|Glonass|Y");

                // The first GSA of the next fix starts the set anew.
                module.Send(gga.Concat(FakeModule.Nmea("GPGSA,A,3,17,,,,,,,,,,,,1.8,0.9,1.5")).Concat(gsv).ToArray());
                // Only 17 is now marked used. Glonass 65 loses its mark too, because no GLONASS
                // GSA arrives in this fix.
                AssertSatelliteRows(run, "5|45|120|42|Gps|N", "12|30|200|35|Gps|N", "17|60|300|28|Gps|Y", "20|10|45|0|Gps|N", "24|5|330|15|Gps|N", "65|50|100|40|Glonass|N");

                // The output keeps its last 100 lines.
                module.Send(Enumerable.Repeat(gga, 120).SelectMany(sentence => sentence).ToArray());
                // The 120 GGA sentences push the count past 100, so a length of exactly 100 shows
                // that the oldest lines are dropped.
                Assert.True(ProgramRun.WaitFor(() => run.Lines(run.NavigationView, "navigationRX").Length == 100));
            }
        }

        [Fact]
        public void OspStreamFillsNavigationAndSatellites()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                ShowSatelliteTab(run);
                run.Connect();
                // The body starts zeroed, and only fields that the view shows are filled in,
                // written big-endian by Write.
                byte[] navigationData = new byte[121];
                navigationData[0] = 1;
                navigationData[8] = 4;
                // The UTC fields, in the order of the expected timestamp: a two-byte year, one
                // byte each for month, day, hour and minute, then two bytes of seconds in
                // thousandths (19000 shows as 19).
                Write(navigationData, 23, 2026, 2, 12, 1, 10, 1, 12, 1, 35, 1, 19000, 2);
                // Scaled integers, traced to the expected texts: 521205000 / 10^7 = 52.120500°,
                // 91905000 / 10^7 = 9.190500°, 12050 / 100 = 120.5 m, 300 / 100 = 3.000000 m/s and
                // 8440 / 100 = 84.4°.
                Write(navigationData, 53, 521205000, 4, 91905000, 4, 12050, 4, 7360, 4, 300, 2, 8440, 2);
                navigationData[100] = 2;
                Write(navigationData, 101, (1 << 4) | (1 << 11), 4);
                // A 17-byte header is followed by 15 records of 12 bytes each (2+2+2+2+4). Only
                // the first two records are filled, and the expected rows show that the zeroed
                // rest add none.
                byte[] satelliteData = new byte[17 + (15 * 12)];
                satelliteData[0] = 0x10;
                satelliteData[15] = 0x11;
                // First record against its row: id 5, 1200 gives azimuth 120, 450 gives elevation
                // 45, 420 gives SNR 42, and the 0x8000 word turns the used column to Y.
                Write(satelliteData, 17, 5, 2, 1200, 2, 450, 2, 420, 2, 0x8000, 4);
                // The bits above the id word's low 13 carry the constellation, so (2 << 13) | 66
                // shows as Glonass satellite 66. A zero last word leaves it marked N.
                Write(satelliteData, 29, (2 << 13) | 66, 2, 1000, 2, 500, 2, 400, 2, 0, 4);
                byte[] dopValues = new byte[14];
                Write(dopValues, 4, 21, 2, 18, 2, 9, 2, 15, 2);

                // All three frames go out in a single send, so the reader has to find the frame
                // boundaries itself.
                module.Send(FakeModule.Osp(new byte[] { 67 }.Concat(navigationData).ToArray())
                    .Concat(FakeModule.Osp(new byte[] { 67 }.Concat(satelliteData).ToArray()))
                    .Concat(FakeModule.Osp(new byte[] { 66 }.Concat(dopValues).ToArray())).ToArray());

                Assert.True(ProgramRun.WaitFor(() => run.ProtocolStatus == "Protocol: OSP"));
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Any(line => line.Contains("RX: Multiconstellation navigation data: Valid"))));
                AssertNavigationView(run, "52.120500°", "9.190500°", "120.5m", "84.4°", "3.000000m/s", "Fix3D", "2", "Excellent", new DateTime(2026, 12, 10, 12, 35, 19));
                AssertSatelliteRows(run, "5|45|120|42|Gps|Y", "66|50|100|40|Glonass|N");
            }
        }

        [Fact]
        public void SplitSentencesAndFramesAreJoinedGarbageAndDamagedMessagesSkipped()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.Connect();
                byte[] gga = FakeModule.Nmea("GPGGA,123519.00,5207.1234,N,00911.4321,E,1,08,0.9,120.5,M,46.9,M,,");
                byte[] cycleComplete = FakeModule.Osp(0x33, 0x00);
                byte[] damagedFrame = FakeModule.Osp(0x33, 0x01);
                // With a two-byte payload, and in the frame layout the checksum test shows (A0A2,
                // length, payload, checksum, B0B3), index 6 is the checksum's high byte, so this
                // frame no longer checks.
                damagedFrame[6]++;

                // Junk comes first, including a lone 0xA0 that looks like the start of an OSP
                // frame. The GGA is then cut after 20 bytes, so it arrives in two pieces.
                SendSlowly(module, new byte[] { 0x00, 0xFF, 0xA0 }.Concat(gga.Take(20)).ToArray(), gga.Skip(20).ToArray());
                // The test expects this GSA to be rejected for its *00. A stray 0x42 then precedes
                // the cycle-complete frame, which is cut after its fifth byte.
                SendSlowly(module, Encoding.ASCII.GetBytes("$GPGSA,A,3,05,,,,,,,,,,,1.8,0.9,1.5*00\r\n"), new byte[] { 0x42 }.Concat(cycleComplete.Take(5)).ToArray(), cycleComplete.Skip(5).ToArray());
                // The ZDA goes last, so seeing it shows that everything sent before it has been
                // read.
                SendSlowly(module, damagedFrame, FakeModule.Nmea("GPZDA,123520.00,10,12,2026,00,00"));

                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Any(line => line.Contains("RX: ZDA"))));
                string[] output = run.ConfigurationOutput;
                // Assert.Single also catches duplicates: the joined halves of the GGA must produce
                // exactly one line.
                Assert.Single(output, line => line.EndsWith("RX: " + NmeaMessage.Parse(Encoding.ASCII.GetString(gga)).ToString()));
                // Exactly one such line, coming from the intact frame; the damaged one must add
                // nothing.
                Assert.Single(output, line => line.EndsWith("RX: Navigation Cycle Complete"));
                Assert.DoesNotContain(output, line => line.Contains("GSA"));
            }
        }

        /// <summary>
        /// The 150 ms pause after each part makes the program receive the parts at different times
        /// rather than as one block.
        /// </summary>
        private static void SendSlowly(FakeModule module, params byte[][] parts)
        {
            foreach (byte[] part in parts)
            {
                module.Send(part);
                Thread.Sleep(150);
            }
        }

        /// <summary>
        /// Consecutive pairs in valuesAndSizes are (value, byte count), and each value is written
        /// big-endian. For example, (19000, 2) is 0x4A38, stored as 0x4A then 0x38. The byte cast
        /// drops any bits above the given size.
        /// </summary>
        private static void Write(byte[] data, int offset, params int[] valuesAndSizes)
        {
            for (int i = 0; i < valuesAndSizes.Length; i += 2)
            {
                for (int b = valuesAndSizes[i + 1] - 1; b >= 0; b--)
                {
                    data[offset++] = (byte)(valuesAndSizes[i] >> (8 * b));
                }
            }
        }

        private static void ShowSatelliteTab(ProgramRun run)
        {
            // Run through the UI thread, because the tab control may only be changed on the thread
            // that owns it.
            run.Ui(() => ProgramRun.Get<TabControl>(run.Form, "tabControl1").SelectedTab = ProgramRun.Get<TabPage>(run.Form, "satelliteTab"));
        }

        private static void AssertNavigationView(ProgramRun run, string latitude, string longitude, string altitude, string course, string speed, string fixMode, string satellites, string linkQuality, DateTime utc)
        {
            NavigationView view = run.NavigationView;
            // Latitude and speed are waited on together; the fields checked after them are read
            // only once, so they must already be set by then.
            Assert.True(ProgramRun.WaitFor(() => run.Text(view, "textBoxLatitude") == latitude && run.Text(view, "textBoxSpeed") == speed), run.Text(view, "textBoxLatitude") + " " + run.Text(view, "textBoxSpeed"));
            Assert.Equal(longitude, run.Text(view, "textBoxLongitude"));
            Assert.Equal(altitude, run.Text(view, "textBoxAltitude"));
            Assert.Equal(course, run.Text(view, "textBoxCourse"));
            Assert.Equal(fixMode, run.Text(view, "textBoxFixMode"));
            Assert.Equal(satellites, run.Text(view, "textBoxNrSatellites"));
            Assert.Equal(linkQuality, run.Text(view, "textBoxLinkQuality"));
            Assert.Equal("Date: " + utc.ToString(UsCulture.DateTimeFormat.LongDatePattern, UsCulture), run.Text(view, "labelUtcDate"));
            Assert.Equal("Time: " + utc.ToString(UsCulture.DateTimeFormat.LongTimePattern, UsCulture), run.Text(view, "labelUtcTime"));
        }

        private static void AssertSatelliteRows(ProgramRun run, params string[] rows)
        {
            // Each real row (the grid's empty new-row placeholder is skipped) becomes its cell
            // values joined by "|", e.g. "5|45|120|42|Gps|Y".
            Func<string[]> shown = () => run.Ui(() => ProgramRun.Get<DataGridView>(run.SatelliteView, "infoTable").Rows.Cast<DataGridViewRow>()
                .Where(row => !row.IsNewRow).Select(row => string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))).ToArray());
            // Rows are compared sorted, so the grid's order does not matter. On failure, the
            // message lists the rows that were shown.
            Assert.True(ProgramRun.WaitFor(() => shown().OrderBy(row => row).SequenceEqual(rows.OrderBy(row => row))), string.Join(" / ", shown()));
            Assert.Equal(rows.OrderBy(row => row), shown().OrderBy(row => row));
        }
    }
}
