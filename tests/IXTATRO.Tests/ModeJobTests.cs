/*
 * Starts the program with "-qualification" or "-thyoneConfig" and checks the extra controls and
 * command sequences each option brings. The qualification test answers every command with a
 * PSRF150 sentence and counts what reaches the single FakeModule behind all the multiplexed
 * modules. The Thyone test lets FakeModule.Answer act as a device with numbered settings, replying
 * in frames built by ThyoneFrame.
 */
namespace NMEA.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;
    using static NMEA.CommunicationModel;

    /// <summary>
    /// Jobs 18 and 19: qualification mode and Thyone configuration, started with their command line options.
    /// </summary>
    public class ModeJobTests
    {
        [Fact]
        public void QualificationChecksTheModuleNameSelectsModulesAndRunsACommandOnEach()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3"), "-qualification"))
            {
                Assert.True(run.Ui(() => ProgramRun.Get<GroupBox>(run.Form, "groupBoxQualification").Visible));
                Assert.Equal("Pin Reset", run.Form.SupportetResetModes[0]);

                // Connecting before a module name is chosen must be refused with a box and must
                // leave the connection closed.
                run.Click(run.Form, "button_Connect");
                Assert.Equal("No valid module name selected", ProgramRun.CloseMessageBox());
                Assert.True(ProgramRun.WaitFor(() => run.ConnectionStatus == "Connection: Closed"));

                run.Ui(() => ProgramRun.Get<ComboBox>(run.Form, "comboBoxModuleName").SelectedItem = "ErinomeI");
                run.ConnectTo(module, Protocol.NMEA);
                // Every chunk is answered with the same PSRF150 sentence.
                module.Answer = chunk => FakeModule.Nmea("PSRF150,0");
                run.Select(run.Form, "comboBoxQualiModules", "2");
                run.Click(run.Form, "btnQualiSelectModule");

                // The wait runs up to 15000 ms; on failure, the output lines are shown as the
                // message.
                Assert.True(ProgramRun.WaitFor(() => run.Text(run.Form, "labelQualiSelectedModule") == "Selected Module: 2" && run.ConfigurationOutput.Last().EndsWith("Status Multiplexer switched module 2 to channel: 9"), 15000), string.Join("\n", run.ConfigurationOutput));
                string[] output = run.ConfigurationOutput;
                // Each other module n is switched to channel 7 + n, for example module 1 to 8 and
                // module 8 to 15; module 2 got channel 9 above.
                foreach (int other in new[] { 1, 3, 4, 5, 6, 7, 8 })
                {
                    Assert.Contains(output, line => line.EndsWith("Status Multiplexer switched module " + other + " to channel: " + (7 + other)));
                }

                // There must be seven shutdown sentences, the same as the number of other modules.
                Assert.Equal(7, Regex.Matches(module.ReceivedText, @"\$PSRF117,16\*0B").Count);

                run.Select(run.Form, "comboBoxQualiModules", "All");
                run.Click(run.Form, "btnQualiSelectModule");
                // Selecting All ends with module 1 switched to channel 8.
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Last().EndsWith("Status Multiplexer switched module 1 to channel: 8")));
                module.ClearReceived();
                run.Ui(() =>
                {
                    CheckedListBox types = ProgramRun.Get<CheckedListBox>(run.Form, "checkedListMsgTypes");
                    types.SetItemChecked(types.Items.IndexOf("EPE"), true);
                    types.SelectedItem = "EPE";
                });

                // The EPE command must arrive eight times, as many as there are modules, within
                // 20000 ms.
                Assert.True(ProgramRun.WaitFor(() => Regex.Matches(module.ReceivedText, @"\$PSRF103,07,00,01,01\*").Count == 8, 20000), module.ReceivedText);

                // Pin reset, twice: one wait for the module's answer, timed out once.
                Func<int> timeouts = () => run.ConfigurationOutput.Count(line => line.EndsWith("Status Request timeout."));
                // The timeout count taken before the resets is the baseline.
                int earlier = timeouts();
                Assert.True(ProgramRun.WaitFor(() => run.Ui(() => ProgramRun.Get<Button>(run.Form, "buttonFactoryReset").Enabled)));
                run.Click(run.Form, "buttonFactoryReset");
                run.ExpectOutput("TX: Reset module");
                Thread.Sleep(2000);
                run.Click(run.Form, "buttonFactoryReset");
                Assert.True(ProgramRun.WaitFor(() => timeouts() > earlier, 10000));
                // The extra second gives a second timeout time to appear, so the Equal below would
                // catch it.
                Thread.Sleep(1000);
                Assert.Equal(earlier + 1, timeouts());
            }
        }

        [Fact]
        public void ThyoneConfigurationReportsEachStepOrTheOneThatFailed()
        {
            // Setting 1 starts as 00 12 34 56, and the serial number line expects "123456".
            Dictionary<byte, byte[]> settings = new Dictionary<byte, byte[]> { { 1, new byte[] { 0x00, 0x12, 0x34, 0x56 } } };
            using (FakeModule thyone = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(thyone.DeviceEntry("COM5"), "-thyoneConfig"))
            {
                // Frames follow ThyoneFrame: chunk[1] is the command, chunk[2] is the low length
                // byte and chunk[4] is the setting number.
                thyone.Answer = chunk =>
                {
                    byte command = chunk[1];
                    if (0x10 == command)
                    {
                        // Command 0x10 is answered with 0x50, a 00 byte and the stored value,
                        // followed by a 0x73 frame with 01.
                        return ThyoneFrame(0x50, new byte[] { 0x00 }.Concat(settings[chunk[4]]).ToArray()).Concat(ThyoneFrame(0x73, 0x01)).ToArray();
                    }

                    if (0x11 == command)
                    {
                        // Command 0x11 stores the bytes after the setting number, and the length
                        // minus 1 leaves that number out. Setting 4 is answered without the extra
                        // 0x73 frame.
                        settings[chunk[4]] = chunk.Skip(5).Take(chunk[2] - 1).ToArray();
                        return 4 == chunk[4] ? ThyoneFrame(0x51, 0x00) : ThyoneFrame(0x51, 0x00).Concat(ThyoneFrame(0x73, 0x01)).ToArray();
                    }

                    // Any other command gets back its code with bit 0x40 set (0x10 becomes 0x50,
                    // for example) and a 00 byte.
                    return ThyoneFrame((byte)(command | 0x40), 0x00).Concat(ThyoneFrame(0x73, 0x01)).ToArray();
                };

                run.Click(run.Form, "buttonThyoneConfig");
                Assert.True(run.Ui(() => ProgramRun.Get<GroupBox>(run.Form, "groupBoxThyone").Visible));

                run.ExpectOutput("Status Configuration done", 15000);
                string[] output = run.ConfigurationOutput.Select(line => line.Substring(line.IndexOf("Status ", StringComparison.Ordinal))).ToArray();
                Assert.Equal(
                    new[] { "Status Start ThyoneI configuration", "Status Searching for Thyone ...", "Status Serial number of Thyone: 123456", "Status Thyone factory reset success", "Status ETX config set to 2", "Status Baudrate changed to 4800 baud", "Status Configuration done" },
                    output);
                // Setting 4 was written with the single byte 04.
                Assert.Equal(new byte[] { 0x04 }, settings[4]);

                // With no devices listed, the second run can't open a port.
                Environment.SetEnvironmentVariable("FTDI_DEVICES", string.Empty);
                run.Click(run.Form, "buttonThyoneConfig");
                run.ExpectOutput("Status Could not open connection to Thyone!");
                run.ExpectOutput("Status Configuration failed");
            }
        }

        /// <summary>
        /// For example, ThyoneFrame(0x51, 0x00) gives 02 51 01 00 00, followed by the XOR of those
        /// bytes, 0x52.
        /// </summary>
        private static byte[] ThyoneFrame(byte command, params byte[] payload)
        {
            // The length is written low byte first.
            byte[] frame = new byte[] { 0x02, command, (byte)payload.Length, (byte)(payload.Length >> 8) }.Concat(payload).ToArray();
            return frame.Concat(new[] { frame.Aggregate((byte)0, (checksum, value) => (byte)(checksum ^ value)) }).ToArray();
        }
    }
}
