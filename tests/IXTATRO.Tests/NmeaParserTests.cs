/*
 * Drives NmeaMessage.Parse with literal sentences and checks the typed message it returns, its
 * converted fields, and its handling of empty fields and broken input. CalcChecksumFromString is
 * tested on its own. It also gives most test inputs a valid checksum through Sentence, so those
 * tests depend on it. The PSRF builders are compared with complete expected strings. XMLParser is
 * run against a temporary file and against the Custom_Commands.xml in the test output directory,
 * whose OSP frames must then pass OspMessage.Parse. Near and Sentence are internal so the other
 * test classes share them.
 */
namespace NMEA.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using NMEA.OSP;
    using NmeaParser.Nmea;
    using NmeaParser.Nmea.Psrf;
    using Xunit;

    /// <summary>
    /// Tests the NMEA library: parsing, checksums, the PSRF command builders and the custom commands file.
    /// </summary>
    public class NmeaParserTests
    {
        [Fact]
        public void Parse_ReadsThePositionSentences()
        {
            // This sentence carries its own checksum 47 and a trailing CRLF, and Parse must accept
            // both. Coordinates are degrees and minutes: 4807.038 is 48 + 7.038 / 60 degrees.
            var gga = Assert.IsType<Gga>(NmeaMessage.Parse("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n"));
            Near(new[] { 48 + (7.038 / 60), 11 + (31.0 / 60), 545.4, 0.9 }, gga.Latitude, gga.Longitude, gga.Altitude, gga.Hdop);
            Assert.Equal(new object[] { 8, 1, new TimeSpan(12, 35, 19) }, new object[] { gga.NumberOfSatellites, gga.Quality, gga.FixTime });

            // S and W make latitude and longitude negative; 014035.50 becomes 1 h 40 min 35.5 s,
            // and the mode field AA is expected to give quality 1.
            var gns = Assert.IsType<Gns>(NmeaMessage.Parse(Sentence("$GNGNS,014035.50,4332.6900,S,17235.4800,W,AA,13,0.9,25.6,11.2,,")));
            Near(new[] { -(43 + (32.69 / 60)), -(172 + (35.48 / 60)), 25.6, 0.9 }, gns.Latitude, gns.Longitude, gns.Altitude, gns.Hdop);
            Assert.Equal(new object[] { 13, 1, new TimeSpan(0, 1, 40, 35, 500) }, new object[] { gns.NumberOfSatellites, gns.Quality, gns.FixTime });

            // The checksum is written in lower-case hex (6a) and must still pass. The date field
            // and the time combine into one DateTime whose Kind must be Utc, not only equal in
            // value.
            var rmc = Assert.IsType<Rmc>(NmeaMessage.Parse("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6a"));
            Near(new[] { 48 + (7.038 / 60), 22.4, 84.4 }, rmc.Latitude, rmc.Speed, rmc.Course);
            Assert.Equal(new DateTime(1994, 3, 23, 12, 35, 19, DateTimeKind.Utc), rmc.FixTime);
            Assert.Equal(DateTimeKind.Utc, rmc.FixTime.Kind);
            Assert.True(rmc.Active);

            // W makes the longitude negative, and status A sets DataActive.
            var gll = Assert.IsType<Gll>(NmeaMessage.Parse(Sentence("$GPGLL,4916.45,N,12311.12,W,225444,A,")));
            Near(new[] { 49 + (16.45 / 60), -(123 + (11.12 / 60)) }, gll.Latitude, gll.Longitude);
            Assert.Equal(new TimeSpan(22, 54, 44), gll.FixTime);
            Assert.True(gll.DataActive);
        }

        [Fact]
        public void Parse_ReadsTheStatusSentences()
        {
            // Empty slots in the satellite list are skipped, which leaves the five PRNs in their
            // original order.
            var gsa = Assert.IsType<Gsa>(NmeaMessage.Parse(Sentence("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1")));
            Assert.Equal(Gsa.Mode.Fix3D, gsa.FixMode);
            Assert.Equal(new[] { 4, 5, 9, 12, 24 }, gsa.SVs);
            Near(new[] { 2.5, 1.3, 2.1 }, gsa.Pdop, gsa.Hdop, gsa.Vdop);

            var vtg = Assert.IsType<Vtg>(NmeaMessage.Parse(Sentence("$GPVTG,054.7,T,034.4,M,005.5,N,010.2,K")));
            Near(new[] { 54.7, 5.5, 10.2 }, vtg.TrueCourseOverGround, vtg.SpeedKnots, vtg.SpeedKmh);

            // The fractional seconds .25 become 250 ms; the fields after the time are day, month
            // and year.
            var zda = Assert.IsType<Zda>(NmeaMessage.Parse(Sentence("$GPZDA,201530.25,04,07,2002,00,00")));
            Assert.Equal(new DateTime(2002, 7, 4, 20, 15, 30, 250, DateTimeKind.Utc), zda.FixDateTime);

            // Everything after the first comma, including the later comma and R, is kept as the
            // version string.
            var version = Assert.IsType<Psrf195>(NmeaMessage.Parse(Sentence("$PSRF195,GSD4e_4.1.2-P1,R")));
            Assert.Equal("GSD4e_4.1.2-P1,R", version.VersionString);

            // GPTXT has no parser, so an UnknownMessage comes back. Its ToString must give the
            // sentence without the CRLF that was passed in.
            string text = Sentence("$GPTXT,01,01,02,ANTSTATUS=OK");
            var unknown = Assert.IsType<UnknownMessage>(NmeaMessage.Parse(text + "\r\n"));
            Assert.Equal(new[] { "GPTXT", text }, new[] { unknown.MessageType, unknown.ToString() });
        }

        [Fact]
        public void Parse_GivesUnknownValuesForEmptyFields()
        {
            // Empty numeric fields read as NaN, while the satellite count and the time read as 0
            // and TimeSpan.Zero.
            var gga = (Gga)NmeaMessage.Parse(Sentence("$GPGGA,,,,,,0,,,,,,,,"));
            Near(new[] { double.NaN, double.NaN, double.NaN, double.NaN }, gga.Latitude, gga.Longitude, gga.Altitude, gga.Hdop);
            Assert.Equal(new object[] { 0, TimeSpan.Zero }, new object[] { gga.NumberOfSatellites, gga.FixTime });

            // Status V means not active; the empty date and time give DateTime.MinValue.
            var rmc = (Rmc)NmeaMessage.Parse(Sentence("$GPRMC,,V,,,,,,,,,"));
            Near(new[] { double.NaN, double.NaN, double.NaN }, rmc.Latitude, rmc.Speed, rmc.Course);
            Assert.Equal(DateTime.MinValue, rmc.FixTime);
            Assert.False(rmc.Active);

            // The empty mode field maps to NotAvailable, and the empty satellite slots give an
            // empty list.
            var gsa = (Gsa)NmeaMessage.Parse(Sentence("$GPGSA,A,,,,,,,,,,,,,,,,"));
            Assert.Equal(Gsa.Mode.NotAvailable, gsa.FixMode);
            Assert.Empty(gsa.SVs);
            Near(new[] { double.NaN }, gsa.Pdop);

            Assert.Equal(DateTime.MinValue, ((Zda)NmeaMessage.Parse(Sentence("$GPZDA,,,,,,"))).FixDateTime);
        }

        [Theory]
        [InlineData("GP", SatelliteVehicle.SatelliteSystem.Gps)]
        [InlineData("GL", SatelliteVehicle.SatelliteSystem.Glonass)]
        [InlineData("GA", SatelliteVehicle.SatelliteSystem.Galileo)]
        [InlineData("GB", SatelliteVehicle.SatelliteSystem.Beidou)]
        [InlineData("BD", SatelliteVehicle.SatelliteSystem.Beidou)]
        [InlineData("GN", SatelliteVehicle.SatelliteSystem.Unknown)]
        public void Parse_GsvTalkerSetsTheSatelliteSystem(string talker, SatelliteVehicle.SatelliteSystem system)
        {
            // One GSV body is reused for every talker. Only the two-letter prefix changes, and
            // with it the checksum that Sentence appends. GN, the multi-system talker, gives
            // Unknown, and BD is a second prefix for Beidou.
            var gsv = Assert.IsType<Gsv>(NmeaMessage.Parse(Sentence("$" + talker + "GSV,2,1,08,01,40,083,46,02,17,308,,12,07,344,39,14,22,228,45")));

            Assert.Equal(new[] { 2, 1, 8 }, new[] { gsv.TotalMessages, gsv.MessageNumber, gsv.SVsInView });
            Assert.Equal(system, gsv.System);
            Assert.Equal(new[] { 1, 2, 12, 14 }, gsv.SVs.Select(sv => sv.PrnNumber));
            Assert.All(gsv.SVs, sv => Assert.Equal(system, sv.System));
            var first = gsv.SVs[0];
            Near(new[] { 40.0, 83.0, 46 }, first.Elevation, first.Azimuth, first.SignalToNoiseRatio);
            // Satellite 02 has an empty SNR field, which reads as 0, not NaN.
            Assert.Equal(0, gsv.SVs[1].SignalToNoiseRatio);
        }

        [Theory]
        [InlineData("$PSRF125*22")]
        [InlineData("$PSRF125")]
        [InlineData("$PSRF125*21,")]
        [InlineData("PSRF125*21")]
        [InlineData(null)]
        public void Parse_RejectsABrokenSentence(string sentence)
        {
            // The cases are a wrong checksum (the right one is 21), no checksum, a comma after the
            // checksum, no leading $, and null. Each must fail validation and make Parse throw
            // ArgumentException.
            Assert.False(NmeaMessage.IsNMEACommandDataValid(sentence));
            Assert.Throws<ArgumentException>(() => NmeaMessage.Parse(sentence));
        }

        /// <summary>
        /// The checksum is the XOR of every character after $ up to * or the end, as two upper-case
        /// hex digits: 0x50^0x53^0x52^0x46^0x31^0x32^0x35 = 0x21 for PSRF125. A CRLF or an existing
        /// *00 does not count. Without a leading $, or with null, the result is empty.
        /// </summary>
        [Theory]
        [InlineData("$PSRF125", "21")]
        [InlineData("$PSRF125\r\n", "21")]
        [InlineData("$PSRF117,16*00", "0B")]
        [InlineData("PSRF125", "")]
        [InlineData(null, "")]
        public void CalcChecksumFromString_XorsTheCharactersBetweenDollarAndStar(string text, string checksum)
        {
            Assert.Equal(checksum, NmeaMessage.CalcChecksumFromString(text));
        }

        [Fact]
        public void CommandBuilders_FollowTheSirfReference()
        {
            // Each pair holds the builder's output and the exact sentence it must produce,
            // checksum included.
            var commands = new[]
            {
                (Psrf100.CreateNewPsrf100Command(Psrf100.PSRF100Protocol.NMEA, "115200"), "$PSRF100,1,115200,8,1,0*05"),
                (Psrf100.CreateNewPsrf100Command(Psrf100.PSRF100Protocol.OSP, "9600"), "$PSRF100,0,9600,8,1,0*0C"),
                (PSRF101.CreateNewPsrf101Command(CommunicationModel.ResetMode.HOT_START), "$PSRF101,0,0,0,96000,0,0,12,1*1A"),
                (PSRF101.CreateNewPsrf101Command(CommunicationModel.ResetMode.WARM_START), "$PSRF101,0,0,0,96000,0,0,12,2*19"),
                (PSRF101.CreateNewPsrf101Command(CommunicationModel.ResetMode.COLD_START), "$PSRF101,0,0,0,96000,0,0,12,4*1F"),
                (PSRF101.CreateNewPsrf101Command(CommunicationModel.ResetMode.FACTORY_RESET), "$PSRF101,0,0,0,96000,0,0,12,8*13"),
                (PSRF103.CreateNewPsrf103Command(PSRF103.ControlMessageType.GGA, PSRF103.ControlMode.Query, 0), "$PSRF103,00,01,00,01*25"),
                (PSRF103.CreateNewPsrf103Command(PSRF103.ControlMessageType.RMC, PSRF103.ControlMode.SetRate, 1), "$PSRF103,04,00,01,01*21"),
                (Psrf117.CreateNewPsrf117Command(), "$PSRF117,16*0B"),
                (PSRF125.CreateNewPsrf125Command(), "$PSRF125*21"),
            };

            Assert.All(commands, command =>
            {
                // The sentence is passed as the assertion message, so a failing case names itself.
                Assert.True(NmeaMessage.IsNMEACommandDataValid(command.Item1), command.Item1);
                Assert.Equal(command.Item2, command.Item1);
            });
        }

        [Theory]
        [InlineData("$PSRF125*22")]
        [InlineData("$PSRF125")]
        public void XmlParser_RejectsAFileWithABadNmeaCommand(string bad)
        {
            // A real file is needed because XMLParser takes a path; finally deletes it even when
            // an assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<CustomCommands><NMEACommand name=\"good\" data=\"$PSRF125*21\" /><NMEACommand name=\"bad\" data=\"" + bad + "\" /></CustomCommands>");
                string[] names, data;

                // One bad command among good ones makes the whole read fail, and names stays null
                // rather than holding the good entry.
                Assert.False(new XMLParser(path).GetNMEACommandNodes(out names, out data));
                Assert.Null(names);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void XmlParser_AcceptsTheShippedCustomCommands()
        {
            // Custom_Commands.xml must be copied beside the test assembly for this path to
            // resolve.
            var parser = new XMLParser(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Custom_Commands.xml"));
            string[] names, data, ospNames, ospData;

            Assert.True(parser.GetNMEACommandNodes(out names, out data));
            Assert.NotEmpty(names);
            Assert.True(parser.GetOspCommandNodes(out ospNames, out ospData));
            Assert.NotEmpty(ospNames);
            // Each OSP entry is hex text, and converting and parsing it must not throw. Every
            // shipped frame must therefore pass the checks that Parse_RejectsABrokenFrame
            // exercises.
            Assert.All(ospData, frame => OspMessage.Parse(ByteASCIIConverter.ConvertHexStringToByteArray(frame)));
        }

        /// <summary>Compares decimal values to 9 places; NaN equals NaN.</summary>
        internal static void Near(double[] expected, params double[] actual)
        {
            // A length mismatch fails first, so a missing or extra value cannot slip past the
            // loop.
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                // xUnit rounds both values to 9 decimal places before comparing them and treats
                // two NaN values as equal, which the empty-field tests rely on.
                Assert.Equal(expected[i], actual[i], 9);
            }
        }

        /// <summary>Appends <c>*hh</c> to a sentence.</summary>
        internal static string Sentence(string body)
        {
            // The checksum is computed on the body before the * is added, and no CRLF follows, so
            // Parse must also accept sentences without one.
            return body + "*" + NmeaMessage.CalcChecksumFromString(body);
        }
    }
}
