/*
 * Checks the output panels, the map button, the legend, the time-to-first-fix measurement and the
 * checksum calculators by driving the program's controls through ProgramRun, with a FakeModule on
 * COM3 wherever a module must answer. Clicks go through BeginInvoke, so a message box they open
 * does not block the test and is collected with CloseMessageBox. A later Ui call queues behind the
 * click on the same UI thread. The time-to-first-fix test swaps the module's Answer between runs
 * to act as a module that confirms and fixes, one that only confirms, and one that never confirms.
 */
namespace NMEA.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;
    using static NMEA.CommunicationModel;

    /// <summary>
    /// Jobs 13-17: output controls, Google Maps, legend, time to first fix and checksums.
    /// </summary>
    public class ViewJobTests
    {
        /// <summary>
        /// The same GGA as in the stream tests, shared by the map test and both output panels.
        /// </summary>
        private static readonly byte[] Gga = FakeModule.Nmea("GPGGA,123519.00,5207.1234,N,00911.4321,E,1,08,0.9,120.5,M,46.9,M,,");

        [Fact]
        public void OutputControlsStopRawClearAndCopyOnBothTabs()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                // The main window and the Navigation view are checked by the same helper; only the
                // field names differ, and they are used as written.
                CheckOutputControls(run, module, run.Form, "checkboxEnableOutput", "checkBoxRaw", "BtnClearOutput", "listBox_NMEA_RX");
                CheckOutputControls(run, module, run.NavigationView, "checkboxEnableOutput", "checkBoxRaw", "btnClearOutput", "navigationRX");
            }
        }

        [Fact]
        public void ShowOnGoogleMapsHandsTheAddressOfTheFixOn()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                run.Click(run.NavigationView, "buttonShowOnMap");
                // Before any fix, no message box is expected within 1.5 s.
                Assert.Null(ProgramRun.CloseMessageBox(1500));

                module.Send(Gga);
                // Latitude stays NaN until a GGA has been read, so this wait shows the fix has
                // reached the model before the button is clicked again.
                Assert.True(ProgramRun.WaitFor(() => !double.IsNaN(run.Navigation.Location.Latitude)));
                run.Click(run.NavigationView, "buttonShowOnMap");

                // Mono here has no shell handler for an https address: NavigationPresenter's error box is the result.
                Assert.StartsWith("Error: Could not build maps link", ProgramRun.CloseMessageBox());
            }
        }

        [Fact]
        public void ShowLegendOpensTheLegendWindow()
        {
            // An empty device setting starts the program with no module, which showing the legend
            // does not need.
            using (ProgramRun run = ProgramRun.Start(string.Empty))
            {
                run.Click(run.SatelliteView, "btnShowLegend");

                Assert.True(ProgramRun.WaitFor(() => ProgramRun.OpenForms().OfType<Legend>().Any(legend => legend.Visible)));
                // The legend is closed on the UI thread before Dispose closes the main window.
                run.Ui(() => ProgramRun.OpenForms().OfType<Legend>().First().Close());
            }
        }

        [Fact]
        public void TimeToFirstFixMeasuresEachResetAndCanBeAborted()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                run.ConnectTo(module, Protocol.NMEA);
                // For every chunk the program writes, the module confirms at once with PSRF150,1.
                // A background thread then sends a mode-3 GSA one second later, which serves as
                // the 3D fix.
                Func<byte[], byte[]> confirmAndFix = chunk =>
                {
                    new Thread(() => { Thread.Sleep(1000); module.Send(FakeModule.Nmea("GPGSA,A,3,05,12,,,,,,,,,,,1.8,0.9,1.5")); }) { IsBackground = true }.Start();
                    return FakeModule.Nmea("PSRF150,1");
                };
                module.Answer = confirmAndFix;
                UtilityView view = run.UtilityView;
                // Two measurements are requested, with a timeout of 5 in the timeout box.
                run.Type(view, "textBoxAmountMeasurement", "2");
                run.Type(view, "textBoxMaxTimeout", "5");
                run.Select(view, "comboBoxTTFType", "Cold start");
                run.Select(view, "comboBoxFixType", "3D fix");
                run.Click(view, "btnStartMeasurement");

                Assert.True(ProgramRun.WaitFor(() => run.Text(view, "textBoxTimeToFixSuccessAmount") == "2", 15000), string.Join("\n", run.Lines(view, "listboxMeasurementProtocol")));
                string[] protocol = run.Lines(view, "listboxMeasurementProtocol");
                Assert.Equal(2, protocol.Count(line => line == "Reset Performed"));
                Assert.Equal(2, protocol.Count(line => line.StartsWith("Time to fix:")));
                // Counts the reset commands the module received: one per measurement, so two.
                Assert.Equal(2, Regex(module.ReceivedText, @"\$PSRF101,0,0,0,96000,0,0,12,4\*"));
                Assert.True(ProgramRun.WaitFor(() => run.Text(view, "btnStartMeasurement") == "Start"));
                Assert.Equal(2, run.Ui(() => ProgramRun.Get<ProgressBar>(view, "progressBar").Value));
                // The newest file in the logFiles folder under the working directory is taken as
                // this run's log.
                string log = Directory.GetFiles(Path.Combine(Environment.CurrentDirectory, "logFiles")).OrderBy(File.GetLastWriteTime).Last();
                Assert.Contains("2 of 2 successfull measurements", File.ReadAllText(log));

                // Mono here has no shell handler for a text file: the program stays and says so.
                run.Click(view, "btnOpenLogFile");
                Assert.StartsWith("Log file could not be opened", ProgramRun.CloseMessageBox());

                // The module now confirms but never sends a fix, and the 30 timeout keeps the run
                // going until it is aborted.
                module.Answer = chunk => FakeModule.Nmea("PSRF150,1");
                run.Type(view, "textBoxMaxTimeout", "30");
                run.Click(view, "btnStartMeasurement");
                // The same button reads Abort while a run is active; a second click on it aborts.
                Assert.True(ProgramRun.WaitFor(() => run.Text(view, "btnStartMeasurement") == "Abort"));
                Assert.True(ProgramRun.WaitFor(() => run.Lines(view, "listboxMeasurementProtocol").Last() == "Reset Performed"));
                run.Click(view, "btnStartMeasurement");

                Assert.True(ProgramRun.WaitFor(() => run.Lines(view, "listboxMeasurementProtocol").Last() == "Measurement was aborted"));
                Assert.True(ProgramRun.WaitFor(() => run.Text(view, "btnStartMeasurement") == "Start"));

                // A module that never confirms the reset: other sentences are no confirmation.
                module.Answer = chunk => FakeModule.Nmea("GPGSA,A,3,05,12,,,,,,,,,,,1.8,0.9,1.5");
                // A single measurement, with the module answering only with GSA sentences and
                // never confirming.
                run.Type(view, "textBoxAmountMeasurement", "1");
                run.Click(view, "btnStartMeasurement");
                Assert.True(ProgramRun.WaitFor(() => run.Lines(view, "listboxMeasurementProtocol").Last() == "Could not reset module", 15000));

                // Aborted while it waits for the confirmation: the next run measures all the same.
                Assert.True(ProgramRun.WaitFor(() => run.Text(view, "btnStartMeasurement") == "Start"));
                // Started, then aborted one second later while it waits for a confirmation that
                // cannot come.
                run.Click(view, "btnStartMeasurement");
                Thread.Sleep(1000);
                run.Click(view, "btnStartMeasurement");
                Assert.True(ProgramRun.WaitFor(() => run.Text(view, "btnStartMeasurement") == "Start"));
                // The next run starts only after 6 s. With the confirming answer back, it must
                // still reach "Time to fix:".
                Thread.Sleep(6000);
                module.Answer = confirmAndFix;
                run.Click(view, "btnStartMeasurement");
                Assert.True(ProgramRun.WaitFor(() => run.Lines(view, "listboxMeasurementProtocol").Last().StartsWith("Time to fix:"), 15000), string.Join("\n", run.Lines(view, "listboxMeasurementProtocol")));
            }
        }

        [Fact]
        public void ChecksumsCompleteNmeaSentencesAndOspFrames()
        {
            using (ProgramRun run = ProgramRun.Start(string.Empty))
            {
                UtilityView view = run.UtilityView;
                // NMEA's checksum is the XOR of the characters between $ and *:
                // 0x50^0x53^0x52^0x46^0x31^0x32^0x35 = 0x21.
                run.Type(view, "textBox_NMEA_Command", "$PSRF125");
                run.Click(view, "button_CalcChecksumNmea");
                Assert.Equal("*21", run.Text(view, "textBox_NMEA_CheckSum"));
                Assert.Equal("$PSRF125*21\r\n", run.Text(view, "textBoxNmeaFull"));

                // The OSP checksum here is the sum of the payload bytes, 0x84 + 0x00 = 0x0084, and
                // the length is the 2 payload bytes.
                run.Type(view, "textBox_OSP", "84 00");
                run.Click(view, "button_CalcChecksumOSP");
                Assert.Equal("0002", run.Text(view, "textBox_OSP_Length"));
                Assert.Equal("0084", run.Text(view, "textBox_OSP_Checksum"));
                // The full frame is the A0A2 start, the length, the payload, the checksum and the
                // B0B3 end.
                Assert.Equal("A0A2000284000084B0B3", run.Text(view, "textBoxNmeaFull"));

                run.Click(view, "button_cpyToClipboardNmea");
                // Read on the UI thread, which is the STA thread the clipboard requires.
                Assert.Equal("A0A2000284000084B0B3", run.Ui(() => Clipboard.GetText()));
            }
        }

        /// <summary>
        /// Counts the matches of the pattern in the text; $ and * are escaped in callers' patterns
        /// because they are regex metacharacters.
        /// </summary>
        private static int Regex(string text, string pattern)
        {
            return System.Text.RegularExpressions.Regex.Matches(text, pattern).Count;
        }

        private static void CheckOutputControls(ProgramRun run, FakeModule module, object owner, string show, string raw, string clear, string list)
        {
            // The show box is expected to start checked, so this first click turns output off.
            run.Click(owner, show);
            Assert.True(ProgramRun.WaitFor(() => !run.Ui(() => ProgramRun.Get<CheckBox>(owner, show).Checked)));
            Thread.Sleep(200);
            int shown = run.Lines(owner, list).Length;
            module.Send(Gga);
            Thread.Sleep(1000);
            // After a second of waiting, the count must not have changed while output was off.
            Assert.Equal(shown, run.Lines(owner, list).Length);

            run.Click(owner, show);
            // Raw mode lists the received sentence itself; TrimEnd strips its CR LF ending so that
            // EndsWith can match it.
            run.Click(owner, raw);
            Assert.True(ProgramRun.WaitFor(() => run.Ui(() => ProgramRun.Get<CheckBox>(owner, show).Checked)));
            Thread.Sleep(200);
            module.Send(Gga);
            string sentence = Encoding.ASCII.GetString(Gga).TrimEnd();
            Assert.True(ProgramRun.WaitFor(() => run.Lines(owner, list).Any(line => line.EndsWith(sentence))));

            run.Ui(() => ProgramRun.Get<ListBox>(owner, list).SelectedIndex = ProgramRun.Get<ListBox>(owner, list).Items.Count - 1);
            // Ctrl+C goes through OnKeyDown on the list, the same path as a real key press, and
            // copies the selected last line followed by a newline.
            run.Press(owner, list, Keys.Control | Keys.C);
            Assert.EndsWith(sentence + Environment.NewLine, run.Ui(() => Clipboard.GetText()));

            run.Click(owner, clear);
            // No wait is needed here: Lines' Invoke queues behind the click's BeginInvoke, so
            // Clear has already run when the list is read.
            Assert.Empty(run.Lines(owner, list));
        }
    }
}
