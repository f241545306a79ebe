/*
 * Feeds OspMessage.Parse with binary frames built by Frame and checks the message type and the
 * decoded fields. The OSP command builders are round-tripped: each builder's hex string is
 * converted back to bytes and parsed, so the assertions look at the parsed Mid and Data rather
 * than the text. Payloads are zero-filled arrays into which Put writes big-endian fields at fixed
 * offsets. PutFix and AssertFix work as a pair: the first writes a known time, position and
 * motion, and the second checks the decoded location. Broken frames, scaling, signed fields and
 * out-of-range values are covered too.
 */
namespace NMEA.Tests
{
    using System;
    using System.Linq;
    using NMEA.OSP;
    using NmeaParser.Nmea;
    using NmeaParser.Nmea.Psrf;
    using Xunit;
    using Sys = NMEA.SatelliteVehicle.SatelliteSystem;

    /// <summary>
    /// Tests OspMessage.Parse, the messages it creates and the OSP command builders.
    /// </summary>
    public class OspMessageTests
    {
        [Fact]
        public void Parse_Mid67_16_ReadsTheSatelliteBlocks()
        {
            // A 17-byte header plus room for four 12-byte satellite blocks; only three are
            // written, so the fourth stays all zeros.
            byte[] data = new byte[17 + (4 * 12)];
            // Sub-ID 16 selects MID67SatelliteData; the test expects message order 1 and total 2
            // from bytes 14 and 15.
            data[0] = 0x10;
            data[14] = 0x01;
            data[15] = 0x21;
            data[16] = 3;
            // Info holds the system above bit 13 and the PRN below it: 5 is Gps 5, (2 << 13) | 3
            // is Glonass 3, and (4 << 13) | 12 is Beidou 12. Azimuth and elevation are in tenths
            // of a degree, so 1234 is 123.4 and -15 is -1.5. C/N0 387 becomes 38, so the tenths
            // are dropped. Status bit 15 (0x8000) marks a satellite used; 0x17FFF has that bit
            // clear.
            Block(data, 17, 5, 1234, 456, 387, 0x00008000);
            Block(data, 29, (2 << 13) | 3, 100, 55, 250, 0x00017FFF);
            Block(data, 41, (4 << 13) | 12, 3599, -15, 301, 0);

            var message = Assert.IsType<MID67SatelliteData>(OspMessage.Parse(Frame(0x43, data)));

            Assert.Equal(new[] { 1, 2 }, new[] { message.MessageOrder, message.MessageTotal });
            var expected = new[]
            {
                (Sys.Gps, 5, 123.4, 45.6, 38, true),
                (Sys.Glonass, 3, 10.0, 5.5, 25, false),
                (Sys.Beidou, 12, 359.9, -1.5, 30, false),
                (Sys.Gps, 0, 0.0, 0.0, 0, false),
            };
            // The all-zero fourth block is expected as well, reading as Gps with PRN 0.
            Assert.Equal(expected, message.SVs.Select(sv => (sv.System, sv.PrnNumber, sv.Azimuth, sv.Elevation, sv.SignalToNoiseRatio, sv.UsedInNavivigation)));
        }

        [Fact]
        public void Parse_Mid67_1_ReadsTheNavigationSolution()
        {
            byte[] data = new byte[121];
            // Sub-ID 1 selects MID67NavData; byte 8 set to 0x04 is expected to give a valid Fix3D
            // mode.
            data[0] = 0x01;
            data[8] = 0x04;
            PutFix(data, 23, 53, 69);
            data[100] = 3;
            // A 32-bit mask of used satellites in which bit n stands for PRN n + 1, so bits 0, 2
            // and 31 give PRNs 1, 3 and 32. unchecked lets the literal 0x80000005 become a
            // negative int.
            Put(data, 101, unchecked((int)0x80000005), 4);

            var message = Assert.IsType<MID67NavData>(OspMessage.Parse(Frame(0x43, data)));

            Assert.True(message.NavigationValid);
            Assert.Equal(Gsa.Mode.Fix3D, message.FixMode);
            Assert.Equal(new DateTime(2024, 5, 17, 13, 45, 30, 500), message.UtcTime);
            AssertFix(message.Location);
            Assert.Equal(3, message.NumberOfSatellitesUsed);
            Assert.Equal(new[] { 1, 3, 32 }, message.SatellitesUsed);
        }

        [Theory]
        [InlineData(0x0000)]
        [InlineData(0x0101)]
        public void Parse_Mid41_ReadsTheGeodeticLocation(int navValid)
        {
            byte[] data = new byte[90];
            // A zero field means valid. With 0x0101 the message is not valid and the time reads as
            // DateTime.MinValue, yet the location is still decoded.
            Put(data, 0, navValid, 2);
            PutFix(data, 10, 22, 39);

            var message = Assert.IsType<MID41>(OspMessage.Parse(Frame(0x29, data)));

            Assert.Equal(navValid == 0, message.NavigationValid);
            Assert.Equal(navValid == 0 ? new DateTime(2024, 5, 17, 13, 45, 30, 500) : DateTime.MinValue, message.UtcDateTime);
            AssertFix(message.Location);
        }

        [Fact]
        public void Parse_Mid66_ReadsTheDopsAndDropsImpossibleOnes()
        {
            byte[] data = new byte[14];
            // GPS_TOW is in milliseconds (123456789 gives 123456.789) and the DOPs are in tenths
            // (25 gives 2.5). The test expects both 0 and 500 to read as NaN.
            Put(data, 0, 123456789, 4);
            Put(data, 4, 25, 2);
            Put(data, 6, 18, 2);
            Put(data, 8, 9, 2);
            Put(data, 10, 0, 2);
            Put(data, 12, 500, 2);

            var message = Assert.IsType<MID66DopValues>(OspMessage.Parse(Frame(0x42, data)));

            var dops = new[] { message.GPS_TOW, message.GeometricDOP, message.PositionDOP, message.HorizontalDOP, message.VerticalDOP, message.TimeDOP };
            NmeaParserTests.Near(new[] { 123456.789, 2.5, 1.8, 0.9, double.NaN, double.NaN }, dops);
        }

        [Fact]
        public void Parse_Mid2_ReadsASignedEcefPosition()
        {
            byte[] data = new byte[28];
            // -1 is written as FF FF FF FF and must read back as -1, so the 32-bit position fields
            // are signed.
            Put(data, 0, -4000000, 4);
            Put(data, 4, 3000000, 4);
            Put(data, 8, -1, 4);

            var message = Assert.IsType<MID2NavDataInd>(OspMessage.Parse(Frame(0x02, data)));

            Assert.Equal(new long[] { -4000000, 3000000, -1 }, new long[] { message.PositionX, message.PositionY, message.PositionZ });
        }

        [Fact]
        public void Parse_Mid129_SkipsAnUnknownDebugMode()
        {
            byte[] data = new byte[23];
            // Debug mode 3 has no enum member and must map to DebugMode.NaN rather than throw.
            // Byte 1 is expected as the first NMEA rate, and bytes 21 and 22 as the baud rate.
            data[0] = 3;
            data[1] = 5;
            Put(data, 21, 4800, 2);

            var message = Assert.IsType<MID129>(OspMessage.Parse(Frame(0x81, data)));

            Assert.Equal(new object[] { MID129.DebugMode.NaN, (byte)5, 4800 }, new object[] { message.Mode, message.NmeaCfg[0].Rate, message.Baudrate });
        }

        [Fact]
        public void Mid222_IsParsedByItsIdAndSetsTheTechnologiesAsHex()
        {
            // The same payload parses as MID222 only under ID 0xDE; under 0xE1 it becomes an
            // UnknownOspMessage.
            Assert.IsType<MID222LocationTechnology>(OspMessage.Parse(Frame(0xDE, 0x10)));
            Assert.IsType<UnknownOspMessage>(OspMessage.Parse(Frame(0xE1, 0x10)));
            // Only the start is compared: length 0x000E, MID DE, sub-ID 10, four zero bytes, the
            // byte written for Glonass, then GPS | GLONASS as 0003. The rest of the payload and
            // the checksum are not checked.
            Assert.StartsWith(
                "A0A2000EDE1000000000" + "01" + "0003",
                MID222LocationTechnology.CreateMID222LocationTechnology(Sys.Glonass, MID222LocationTechnology.GNSSTechnology.GPS | MID222LocationTechnology.GNSSTechnology.GLONASS));
        }

        [Theory]
        [InlineData(0, Psrf150.PSRF150_OkToSend.Nok)]
        [InlineData(1, Psrf150.PSRF150_OkToSend.ReceiverOn)]
        [InlineData(2, Psrf150.PSRF150_OkToSend.Ok)]
        [InlineData(3, Psrf150.PSRF150_OkToSend.Undefined)]
        public void Parse_Mid18_MapsOkToSendAsPsrf150(int value, Psrf150.PSRF150_OkToSend state)
        {
            // The same number must map to the same enum member whether it comes from OSP MID 18 or
            // from an NMEA PSRF150 sentence.
            Assert.Equal(state, Assert.IsType<MID18OkToSend>(OspMessage.Parse(Frame(0x12, (byte)value))).OkToSend);
            Assert.Equal(state, ((Psrf150)NmeaMessage.Parse(NmeaParserTests.Sentence("$PSRF150," + value))).OkToSend);
        }

        [Fact]
        public void AckAndNack_NameTheSubIdOnlyWhenThereIsOne()
        {
            // A sub-ID of 0 is left out of the text, and a non-zero one is appended.
            Assert.Equal("Command successfull. MID: 134", OspMessage.Parse(Frame(0x0B, 134, 0)).ToString());
            Assert.Equal("Command successfull. MID: 218 SID: 2", OspMessage.Parse(Frame(0x0B, 218, 2)).ToString());
            Assert.Equal("Command failed. MID: 218 SID 2", OspMessage.Parse(Frame(0x0C, 218, 2)).ToString());
        }

        /// <summary>
        /// Each frame breaks one rule: start bytes A1A2, checksum 15 instead of 14 (12 + 02), end
        /// bytes B0B4, a zero-length payload, a length of 5 for 2 bytes, a frame cut off after its
        /// start, and a NACK (MID 0C) with only one byte after the ID. The spaces are only for
        /// reading and must be skipped by the converter.
        /// </summary>
        [Theory]
        [InlineData("A1A2 0002 1202 0014 B0B3")]
        [InlineData("A0A2 0002 1202 0015 B0B3")]
        [InlineData("A0A2 0002 1202 0014 B0B4")]
        [InlineData("A0A2 0000 0000 B0B3")]
        [InlineData("A0A2 0005 1202 0014 B0B3")]
        [InlineData("A0A2 00")]
        [InlineData("A0A2 0002 0C01 000D B0B3")]
        public void Parse_RejectsABrokenFrame(string frame)
        {
            Assert.Throws<ArgumentException>(() => OspMessage.Parse(ByteASCIIConverter.ConvertHexStringToByteArray(frame)));
        }

        [Fact]
        public void Mid134_SetsTheBaudRateBigEndian()
        {
            // 115200 is 0x0001C200, written most significant byte first and followed by 8, 1, 0,
            // 0.
            var message = Parsed(MID134SerialPortParams.CreateNewMID134SerialPortParams("115200"));

            Assert.Equal(0x86, message.Mid);
            Assert.Equal(new byte[] { 0x00, 0x01, 0xC2, 0x00, 8, 1, 0, 0 }, message.Data);
        }

        [Theory]
        [InlineData(CommunicationModel.ResetMode.HOT_START, 0xFF, 0x00)]
        [InlineData(CommunicationModel.ResetMode.WARM_START, 0xFF, 0x02)]
        [InlineData(CommunicationModel.ResetMode.COLD_START, 0xFF, 0x04)]
        [InlineData(CommunicationModel.ResetMode.FACTORY_RESET, 0x08, 0x08)]
        public void Mid128_SetsTheResetConfiguration(CommunicationModel.ResetMode mode, int mask, int resetConfiguration)
        {
            var message = Parsed(MID128InitDataSourceReq.CreateMID128InitDataSourceReq(mode));

            Assert.Equal(0x80, message.Mid);
            Assert.Equal(24, message.Data.Length);
            Assert.Equal(12, message.Data[22]);
            // For FACTORY_RESET only bit 3 (0x08) is checked; for the other modes the whole byte
            // must equal the value. UNKNOWN gives the string "00" instead of a frame.
            Assert.Equal(resetConfiguration, message.Data[23] & mask);
            Assert.Equal("00", MID128InitDataSourceReq.CreateMID128InitDataSourceReq(CommunicationModel.ResetMode.UNKNOWN));
        }

        [Theory]
        [InlineData(PSRF103.ControlMode.Turn5HzOn, 0x04)]
        [InlineData(PSRF103.ControlMode.Turn10HzOn, 0x20)]
        [InlineData(PSRF103.ControlMode.Turn10HzOff, 0x00)]
        public void Mid136_SetsThePositionCalculationMode(PSRF103.ControlMode mode, int positionCalculationMode)
        {
            // Byte 3 of the 13-byte payload carries the rate mode: 0x04 for 5 Hz on, 0x20 for 10
            // Hz on and 0 for 10 Hz off.
            var message = Parsed(MID136ModeControlReq.CreateMID136ModeControlReq(mode));

            Assert.Equal(0x88, message.Mid);
            Assert.Equal(13, message.Data.Length);
            Assert.Equal(positionCalculationMode, message.Data[3]);
        }

        [Fact]
        public void Mid205_IsAShutdownFrame()
        {
            var message = Assert.IsType<MID205Shutdown>(Parsed(MID205Shutdown.CreateNewMID205Command()));

            Assert.Equal(new byte[] { 0x10 }, message.Data);
        }

        /// <summary>
        /// Modes are passed as int and cast to POWER_MODES. The parameter count differs from mode
        /// to mode, yet every payload must be 41 bytes.
        /// </summary>
        [Theory]
        [InlineData(0 /* FULL_POWER */, new[] { 2 })]
        [InlineData(3 /* TRICKLE */, new[] { 5, 300, 200, 120 })]
        [InlineData(1 /* PUSH_TO_FIX */, new[] { 1800, 30, 120, 1 })]
        [InlineData(2 /* PUSH_TO_FIXII */, new[] { 1800, 30, 120, 1 })]
        [InlineData(4 /* LOW_POWER */, new[] { 0, 2, 0, 1, 2, 3, 4, 5, 6, 1, 0 })]
        public void Mid218_GivesACompleteFrame(int mode, int[] parameters)
        {
            var message = Parsed(MID218PowerModes.CreateMID218PowerMode((MID218PowerModes.POWER_MODES)mode, parameters));

            Assert.Equal(0xDA, message.Mid);
            Assert.Equal(41, message.Data.Length);
        }

        [Fact]
        public void Mid218_KeepsAPushToFixLimitAbove65535AndGivesNoFrameForTheErrorMode()
        {
            var message = Parsed(MID218PowerModes.CreateMID218PowerMode(MID218PowerModes.POWER_MODES.PUSH_TO_FIXII, new[] { 86400, 30, 120, 1 }));

            // 86400 does not fit in 16 bits, so it is expected as the three bytes 01 51 80 at
            // payload offsets 4 to 6. The ERROR mode gives an empty string, not a frame.
            Assert.Equal(new byte[] { 0x01, 0x51, 0x80 }, message.Data.Skip(4).Take(3).ToArray());
            Assert.Equal(string.Empty, MID218PowerModes.CreateMID218PowerMode(MID218PowerModes.POWER_MODES.ERROR, new int[4]));
        }

        /// <summary>Builds a frame A0 A2, length, MID and data, checksum, B0 B3.</summary>
        private static byte[] Frame(byte mid, params byte[] data)
        {
            byte[] payload = new[] { mid }.Concat(data).ToArray();
            // The checksum is the sum of the MID and data bytes kept to 15 bits; for example, MID
            // 0x12 with data 0x02 gives 0x0014.
            int checksum = payload.Sum(b => b) & 0x7FFF;
            // The length counts the MID plus the data and is stored big-endian in two bytes.
            return new byte[] { 0xA0, 0xA2, (byte)(payload.Length >> 8), (byte)payload.Length }
                .Concat(payload)
                .Concat(new byte[] { (byte)(checksum >> 8), (byte)checksum, 0xB0, 0xB3 })
                .ToArray();
        }

        /// <summary>Writes a big-endian value of <paramref name="size"/> bytes.</summary>
        private static void Put(byte[] data, int offset, int value, int size)
        {
            for (int i = 0; i < size; i++)
            {
                // Only the low size bytes of value are written, most significant first; negative
                // values come out in two's complement, so -1 with size 2 is FF FF.
                data[offset + i] = (byte)(value >> (8 * (size - 1 - i)));
            }
        }

        /// <summary>Writes a MID 67.16 satellite block.</summary>
        private static void Block(byte[] data, int offset, int info, int azimuth, int elevation, int cn0, int status)
        {
            Put(data, offset, info, 2);
            Put(data, offset + 2, azimuth, 2);
            Put(data, offset + 4, elevation, 2);
            Put(data, offset + 6, cn0, 2);
            Put(data, offset + 8, status, 4);
        }

        /// <summary>Writes 2024-05-17 13:45:30.500, 33.8688°S 151.2093°E, 123.45 m, 12.34 m/s, 270.5°.</summary>
        private static void PutFix(byte[] data, int date, int position, int motion)
        {
            Put(data, date, 2024, 2);
            // These four bytes pack month, day, hour and minute, one byte each; the following 2
            // bytes are milliseconds.
            Put(data, date + 2, 0x05110D2D, 4);
            Put(data, date + 6, 30500, 2);
            // Latitude and longitude are in units of 1e-7 degrees, altitude in centimetres, and
            // speed and course in hundredths, so -338688000 gives -33.8688.
            Put(data, position, -338688000, 4);
            Put(data, position + 4, 1512093000, 4);
            Put(data, position + 8, 12345, 4);
            Put(data, motion, 1234, 2);
            Put(data, motion + 2, 27050, 2);
        }

        /// <summary>Checks the location written by <see cref="PutFix"/>.</summary>
        private static void AssertFix(System.Device.Location.GeoCoordinate location)
        {
            NmeaParserTests.Near(new[] { -33.8688, 151.2093, 123.45, 12.34, 270.5 }, location.Latitude, location.Longitude, location.Altitude, location.Speed, location.Course);
        }

        /// <summary>Parses a builder's frame given as hex digits; nothing may follow B0 B3.</summary>
        private static OspMessage Parsed(string frame)
        {
            // Checking the tail first makes a builder that appends extra text fail here rather
            // than inside Parse.
            Assert.EndsWith("B0B3", frame);
            return OspMessage.Parse(ByteASCIIConverter.ConvertHexStringToByteArray(frame));
        }
    }
}
