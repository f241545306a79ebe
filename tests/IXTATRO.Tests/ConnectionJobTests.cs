using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NMEA.Tests
{
    /// <summary>
    /// Jobs 1-3, 20 and 21: start, list ports, connect and disconnect, connection lost, close.
    /// </summary>
    public class ConnectionJobTests
    {
        [Fact]
        public void StartShowsTheMainWindowClosedAndLoadsTheCustomCommands()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                Assert.Equal("IXTATRO - Priviro Elektronik Navigation and Satellite Software", run.Ui(() => run.Form.Text));
                Assert.Equal(
                    new[] { "Navigation", "Satellite", "Configuration", "Utilities", "Support" },
                    run.Ui(() => ProgramRun.Get<TabControl>(run.Form, "tabControl1").TabPages.Cast<TabPage>().Select(page => page.Text).ToArray()));
                Assert.Equal("Connection: Closed", run.ConnectionStatus);
                Assert.Equal("Protocol: Unknown", run.ProtocolStatus);

                run.Connect();
                // The custom command list is only checked after a connection has been made and one
                // sentence has been received.
                module.Send(FakeModule.Nmea("GPGSA,A,1,,,,,,,,,,,,,,,"));
                Assert.True(ProgramRun.WaitFor(() => run.Ui(() => ProgramRun.Get<ComboBox>(run.Form, "comboBoxCustomSelectedCmd").Items.Contains("Poll software version"))));
            }
        }

        [Fact]
        public async Task StartWithoutCustomCommandsFileShowsAnErrorBox()
        {
            // A new directory named by a GUID is empty, so no Custom_Commands.xml can be found
            // there.
            string emptyDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The start runs on another task with an empty device list, so this thread is free to
            // close the two error boxes while the start is under way.
            Task<ProgramRun> start = Task.Run(() => ProgramRun.StartIn(string.Empty, emptyDirectory));

            Assert.Contains("Custom_Commands.xml", ProgramRun.CloseMessageBox());
            // Both boxes name the file, and both must be closed before the run is awaited.
            Assert.Contains("Custom_Commands.xml", ProgramRun.CloseMessageBox());
            using (ProgramRun run = await start)
            {
                Assert.Equal("Connection: Closed", run.ConnectionStatus);
            }
        }

        [Fact]
        public void ListPortsShowsTheConnectedDevices()
        {
            using (FakeModule first = new FakeModule())
            using (FakeModule second = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(first.DeviceEntry("COM3")))
            {
                // The variable is set after the run has started, so the list button has to read it
                // again; ';' separates the two entries.
                Environment.SetEnvironmentVariable("FTDI_DEVICES", first.DeviceEntry("COM3") + ";" + second.DeviceEntry("COM7"));
                run.Click(run.Form, "button1");

                Assert.True(ProgramRun.WaitFor(() => run.Ui(() => ProgramRun.Get<ComboBox>(run.Form, "comboBox_COMPort").Items.Count) == 2));
                Assert.Equal(new[] { "COM3", "COM7" }, run.Form.ComPortNames);
            }
        }

        [Fact]
        public void ConnectOpensAndDisconnectClosesThePort()
        {
            using (FakeModule module = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3")))
            {
                // The baud rate is chosen before connecting and must show up in
                // run.Communication.Baudrate.
                run.Select(run.Form, "cB_Baudrate", "115200");
                run.Connect();
                Assert.Equal("Disconnect", run.Text(run.Form, "button_Connect"));
                Assert.Equal(115200, run.Communication.Baudrate);
                Assert.True(module.Connected);

                run.Click(run.Form, "button_Connect");
                Assert.True(ProgramRun.WaitFor(() => run.ConnectionStatus == "Connection: Closed"));
                Assert.True(ProgramRun.WaitFor(() => run.Text(run.Form, "button_Connect") == "Connect"));
                Assert.True(ProgramRun.WaitFor(() => !module.Connected));
            }
        }

        [Fact]
        public void ConnectToAPortThatCannotBeOpenedShowsTheMessageBox()
        {
            // Binding port 0 lets the system pick a free loopback port; stopping the listener
            // right away leaves nothing listening there, so the connection attempt fails.
            TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            int port = ((IPEndPoint)unused.LocalEndpoint).Port;
            unused.Stop();

            using (ProgramRun run = ProgramRun.Start("COM9=127.0.0.1:" + port))
            {
                // The port name is set on the form directly instead of through the list button.
                run.Form.ComPortNames = new[] { "COM9" };
                run.Click(run.Form, "button_Connect");

                Assert.Contains("Port might be already in use", ProgramRun.CloseMessageBox());
                Assert.Equal("Connection: Closed", run.ConnectionStatus);
            }
        }

        [Fact]
        public void UnpluggedDeviceShowsConnectionLost()
        {
            using (FakeModule module = new FakeModule())
            using (FakeModule other = new FakeModule())
            using (ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM1") + ";" + other.DeviceEntry("COM10")))
            {
                // COM1 is a prefix of COM10, so unplugging the COM10 device checks that its
                // removal is not taken for the connected port.
                run.Connect("COM1");
                // Index 1 is the second entry, COM10, which is opened before it is unplugged.
                Assert.Equal(FTD2XX_NET.FTDI.FT_STATUS.FT_OK, new FTD2XX_NET.FTDI().OpenByIndex(1));
                other.Unplug();
                // No box may appear within 3000 ms; CloseMessageBox returns null in that case.
                Assert.Null(ProgramRun.CloseMessageBox(3000));

                // Unplugging closes the module's TCP connection, and the removal of COM1 must now
                // bring up the loss box.
                module.Unplug();

                Assert.StartsWith("Connection was lost.", ProgramRun.CloseMessageBox());
                Assert.True(ProgramRun.WaitFor(() => run.ConnectionStatus == "Connection: Closed"));
            }
        }

        [Fact]
        public void ClosingTheWindowClosesTheConnectionAndEndsTheProgram()
        {
            using (FakeModule module = new FakeModule())
            {
                // There is no using here, so Ended can still be read after Dispose has closed the
                // run.
                ProgramRun run = ProgramRun.Start(module.DeviceEntry("COM3"));
                run.Connect();

                run.Dispose();

                Assert.True(run.Ended);
                Assert.True(ProgramRun.WaitFor(() => !module.Connected));
            }
        }
    }
}
