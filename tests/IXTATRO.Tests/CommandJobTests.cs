/*
 * Drives the main form's Configuration commands against a FakeModule, each test first in NMEA and
 * then, after SwitchTo, in OSP. Each test checks both the bytes the module received and the lines
 * written to the configuration output. Each test sets module.Answer to script the reply to every
 * chunk the program sends; a null reply sends nothing, and that is how timeouts are provoked.
 * Replies are built with FakeModule.Nmea, which adds the checksum and CR LF, or with
 * FakeModule.Osp, which wraps a payload as A0 A2, a two-byte length, the payload, a 15-bit sum and
 * B0 B3. Checks go through ProgramRun.WaitFor and ExpectOutput because the module answers from its
 * own receive thread.
 */
namespace NMEA.Tests
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using NMEA.OSP;
    using NmeaParser.Nmea;
    using Xunit;
    using static NMEA.CommunicationModel;

    /// <summary>
    /// Jobs 6-12: the Configuration tab's commands, in NMEA and in OSP, and the module's answers.
    /// </summary>
    public class CommandJobTests
    {
        /// <summary>
        /// Only the software version poll is answered; the GGA query in the second half gets no
        /// reply, so the program has to report its own timeout.
        /// </summary>
        [Fact]
        public void CustomCommandShowsTheAnswerOrRequestTimeout()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                byte[] answer = FakeModule.Nmea("PSRF195,GSD4e_4.1.2-P1");
                // Answers are matched on the "$PSRF125" prefix, so any other command, such as the
                // later GGA query, gets null and FakeModule writes nothing back.
                module.Answer = chunk => Encoding.ASCII.GetString(chunk).StartsWith("$PSRF125") ? answer : null;

                run.Select(run.Form, "comboBoxCustomSelectedCmd", "Poll software version");
                run.Click(run.Form, "button_SendCmd");

                run.ExpectOutput("TX: Poll software version:$PSRF125*21 sent");
                // The expected text comes from NmeaMessage.Parse of the same answer bytes, so the
                // check follows the parser's ToString format; it waits until exactly two output
                // lines end with it.
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Count(line => line.EndsWith("RX: " + NmeaMessage.Parse(Encoding.ASCII.GetString(answer)).ToString())) == 2));

                run.Select(run.Form, "comboBoxCustomSelectedCmd", "Query GGA rate");
                run.Click(run.Form, "button_SendCmd");

                // The wait runs up to 10000 ms because the program first has to give up on the
                // unanswered query.
                run.ExpectOutput("Status Request timeout.", 10000);
                // EndsWith is used instead of Equal because the buffer was never cleared and still
                // holds the version poll sent before the GGA query.
                Assert.EndsWith("$PSRF103,00,01,00,01*25\r\n", module.ReceivedText);
            }
        }

        /// <summary>
        /// In NMEA the module is only sent the rate command and the port is left as it is; in OSP
        /// the program's own rate follows the module's reply, as the 38400 and 921600 requests
        /// show.
        /// </summary>
        [Fact]
        public void SetBaudRateAsksNmeaModulesAndFollowsAnOspAcknowledge()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                run.Select(run.Form, "comboBoxBaudSet", "9600");
                run.Click(run.Form, "buttonSetBaudrate");

                run.ExpectOutput("Status Baud rate of com port can not be changed automatically. Please change it manually");
                // The PSRF100 sentence is still sent in NMEA, even though the status line says the
                // port rate can't be changed automatically.
                Assert.True(ProgramRun.WaitFor(() => module.ReceivedText.EndsWith("$PSRF100,1,9600,8,1,0*0D\r\n")));

                run.SwitchTo(module, Protocol.OSP);
                // The reply depends on chunk[6], the third payload byte of the received OSP frame
                // (after A0 A2 and the two length bytes). The 38400 and 921600 requests below must
                // get different replies: one accepted and one refused.
                module.Answer = chunk => FakeModule.Osp(chunk[6] == 0x0E ? new byte[] { 12, 134, 0 } : new byte[] { 11, 134, 0 });
                run.Select(run.Form, "comboBoxBaudSet", "38400");
                run.Click(run.Form, "buttonSetBaudrate");

                run.ExpectOutput("Status Baudrate of com port was changed to 38400");
                Assert.Equal(38400, run.Communication.Baudrate);
                // Contains is used because ReceivedHex also holds everything sent while in NMEA;
                // the expected hex comes from the program's own MID134 builder for 38400.
                Assert.Contains(MID134SerialPortParams.CreateNewMID134SerialPortParams("38400"), module.ReceivedHex);

                run.Select(run.Form, "comboBoxBaudSet", "921600");
                run.Click(run.Form, "buttonSetBaudrate");

                run.ExpectOutput("RX: Baudrate could not be set");
                // The refused request must leave the rate from the 38400 step unchanged.
                Assert.Equal(38400, run.Communication.Baudrate);
            }
        }

        [Fact]
        public void ShutDownSendsTheCommandAndShowsTheModulesAnswer()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                byte[] okToSend = FakeModule.Nmea("PSRF150,0");
                module.Answer = chunk => okToSend;
                run.Click(run.Form, "buttonShutDown");

                run.ExpectOutput("TX: Shut down module");
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Count(line => line.EndsWith("RX: " + NmeaMessage.Parse(Encoding.ASCII.GetString(okToSend)).ToString())) == 2));
                // Equal is used instead of EndsWith, so nothing else may have reached the module
                // since the NMEA connection was made.
                Assert.Equal("$PSRF117,16*0B\r\n", module.ReceivedText);

                run.SwitchTo(module, Protocol.OSP);
                // The buffer is cleared so the check below can compare it in full with the MID205
                // frame from the program's own builder.
                module.ClearReceived();
                // Osp(18, 0) gives the frame A0 A2 00 02 12 00 00 12 B0 B3: a length of 2, the
                // payload, and a sum of 18 (0x12).
                module.Answer = chunk => FakeModule.Osp(18, 0);
                run.Click(run.Form, "buttonShutDown");

                Assert.True(ProgramRun.WaitFor(() => module.ReceivedHex == MID205Shutdown.CreateNewMID205Command()));
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Count(line => line.EndsWith("RX: Module is about to go off.")) == 4));
            }
        }

        /// <summary>
        /// Each row pairs a reset mode with the last PSRF101 field and the OSP hex byte; for
        /// example, Cold Start gives ",12,4*" in NMEA and 04 in OSP.
        /// </summary>
        [Theory]
        [InlineData("Hot Start", 1, "00")]
        [InlineData("Warm Start", 2, "02")]
        [InlineData("Cold Start", 4, "04")]
        [InlineData("Factory Reset", 8, "3A")]
        public void ResetSendsTheStartOfTheSelectedModeAndShowsTheAnswer(string mode, int nmeaResetConfiguration, string ospResetConfiguration)
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                module.Answer = chunk => FakeModule.Nmea("PSRF150,1");
                run.Select(run.Form, "comboBoxResetMode", mode);
                run.Click(run.Form, "buttonFactoryReset");

                run.ExpectOutput("TX: Reset module");
                // Only the prefix up to "*" is fixed here; the checksum after it is checked on the
                // next line.
                Assert.True(ProgramRun.WaitFor(() => module.ReceivedText.StartsWith("$PSRF101,0,0,0,96000,0,0,12," + nmeaResetConfiguration + "*")));
                Assert.True(NmeaMessage.IsNMEACommandDataValid(module.ReceivedText));

                run.SwitchTo(module, Protocol.OSP);
                module.ClearReceived();
                module.Answer = chunk => FakeModule.Osp(18, 1);
                run.Click(run.Form, "buttonFactoryReset");

                // A0A2001980 is the start marker, a length of 0x19 = 25 payload bytes, and 0x80 as
                // the first payload byte.
                Assert.True(ProgramRun.WaitFor(() => module.ReceivedHex.StartsWith("A0A2001980")));
                // Hex offset 56 is byte 28: 4 header bytes plus 24 payload bytes, which makes it
                // the 25th and last payload byte.
                Assert.Equal(ospResetConfiguration, module.ReceivedHex.Substring(56, 2));
                Assert.True(ProgramRun.WaitFor(() => run.ConfigurationOutput.Count(line => line.EndsWith("RX: Receiver is on. Module initializing")) == 4));
            }
        }

        [Fact]
        public void MessageFrequencyAndMessageTypesSendTheirCommands()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                // Only Checked is set, with no click, and the test expects that alone to send the
                // frequency command.
                run.Ui(() => ProgramRun.Get<RadioButton>(run.Form, "radioButton5Hz").Checked = true);

                run.ExpectOutput("TX: Set message frequency to 5Hz");
                Assert.True(ProgramRun.WaitFor(() => module.ReceivedText.StartsWith("$PSRF103,00,06,00,01*")));

                // 10 Hz can't be sent while a command waits for its answer: 1 Hz then turns 5 Hz off.
                run.Select(run.Form, "comboBoxCustomSelectedCmd", "Query GGA rate");
                run.Click(run.Form, "button_SendCmd");
                run.Ui(() => ProgramRun.Get<RadioButton>(run.Form, "radioButton10Hz").Checked = true);
                // module.Answer is never set in this test, so the GGA query stays unanswered and
                // the 10 Hz request is refused while it waits.
                run.ExpectOutput("TX: Could not sent command");
                run.ExpectOutput("Status Request timeout.", 10000);
                // The buffer is cleared after the timeout so that the StartsWith check below sees
                // the 1 Hz command first.
                module.ClearReceived();
                run.Ui(() => ProgramRun.Get<RadioButton>(run.Form, "radioButton1Hz").Checked = true);
                Assert.True(ProgramRun.WaitFor(() => module.ReceivedText.StartsWith("$PSRF103,00,07,00,01*")), module.ReceivedText);

                // For example, toggle("EPE", true, ...) clears the buffer, checks EPE in the list
                // and selects it, then expects "TX: Set message type EPE to 1" and a sentence
                // starting "$PSRF103,07,00,01,01*".
                Action<string, bool, string> toggle = (type, isChecked, command) =>
                {
                    module.ClearReceived();
                    run.Ui(() =>
                    {
                        CheckedListBox types = ProgramRun.Get<CheckedListBox>(run.Form, "checkedListMsgTypes");
                        types.SetItemChecked(types.Items.IndexOf(type), isChecked);
                        types.SelectedItem = type;
                    });

                    run.ExpectOutput("TX: Set message type " + type + " to " + (isChecked ? 1 : 0));
                    Assert.True(ProgramRun.WaitFor(() => module.ReceivedText.StartsWith(command)));
                };

                toggle("EPE", true, "$PSRF103,07,00,01,01*");
                Assert.True(NmeaMessage.IsNMEACommandDataValid(module.ReceivedText));
                toggle("GNS", false, "$PSRF103,09,00,00,01*");

                run.SwitchTo(module, Protocol.OSP);
                module.ClearReceived();
                // Unlike the NMEA attempt, no command is pending here, so 10 Hz is expected to go
                // out.
                run.Ui(() => ProgramRun.Get<RadioButton>(run.Form, "radioButton10Hz").Checked = true);

                run.ExpectOutput("TX: Set message frequency to 10Hz");
                // The whole buffer must equal the MID136 frame that the program's builder makes
                // for Turn10HzOn.
                Assert.True(ProgramRun.WaitFor(() => module.ReceivedHex == MID136ModeControlReq.CreateMID136ModeControlReq(NmeaParser.Nmea.Psrf.PSRF103.ControlMode.Turn10HzOn)));
            }
        }

        [Fact]
        public void PowerModesAreSetInOsp()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.OSP);
                run.Click(run.Form, "btnLowPower");
                PowerModeView dialog = null;
                // The lambda assigns the first visible PowerModeView to dialog, so the test holds
                // that window once the wait succeeds.
                Assert.True(ProgramRun.WaitFor(() => (dialog = ProgramRun.OpenForms().OfType<PowerModeView>().FirstOrDefault(form => form.Visible)) != null));
                Assert.False(run.Ui(() => dialog.InvokeRequired));

                // Osp(90, 3) answers every chunk with the payload 5A 03.
                module.Answer = chunk => FakeModule.Osp(90, 3);
                Assert.Single(run.Ui(() => dialog.Controls.Find("textBoxPTFUserOptions", true)));
                // Both the text and the click go through dialog.Invoke, so they run on the thread
                // that owns the dialog.
                dialog.Invoke((Action)(() => ProgramRun.Get<TextBox>(dialog, "textBoxPTFUserOptions").Text = "3"));
                dialog.Invoke((Action)(() => ProgramRun.Get<Button>(dialog, "btnSetMode").PerformClick()));

                run.ExpectOutput("RX: Module is set in to selected power mode ");
                Assert.True(ProgramRun.WaitFor(() => !dialog.Visible));
                // A0A2002A declares a 42-byte payload, which starts with DA 06.
                Assert.StartsWith("A0A2002ADA06", module.ReceivedHex);
                // Byte 28, the 25th payload byte, carries the 3 typed into textBoxPTFUserOptions.
                Assert.Equal("03", module.ReceivedHex.Substring(56, 2));
                // The main form must be enabled again once the dialog has closed.
                Assert.True(ProgramRun.WaitFor(() => run.Ui(() => run.Form.Enabled)));
            }
        }

        [Fact]
        public void PowerModesAreRefusedInNmea()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                // The run connects in OSP first and then switches, so the refusal depends on the
                // current protocol.
                run.ConnectTo(module, Protocol.OSP);
                run.SwitchTo(module, Protocol.NMEA);
                run.Click(run.Form, "btnLowPower");
                // CloseMessageBox returns the text of the box it closes.
                Assert.Equal("Not supported in NMEA mode. Switch to OSP.", ProgramRun.CloseMessageBox());
            }
        }
    }
}
