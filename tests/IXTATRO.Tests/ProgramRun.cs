namespace NMEA.Tests
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Starts the program the way its users do (Program.Main, with its arguments, on a UI thread,
    /// Custom_Commands.xml read from the working directory) and reaches into the window it shows.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        private readonly Thread uiThread;

        private ProgramRun(string devices, string workingDirectory, string[] args)
        {
            // The variable and the working directory belong to the whole process, so each run
            // overwrites what the previous one set. They must be set before Main runs.
            Environment.SetEnvironmentVariable("FTDI_DEVICES", devices);
            Environment.CurrentDirectory = workingDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            // Program and its Main are not public, so they are looked up by name.
            MethodInfo main = typeof(Form1).Assembly.GetType("NMEA.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // The thread is a background thread so that a Main that never returns cannot keep the
            // test process alive. WinForms needs an STA thread, and the apartment must be set
            // before Start.
            this.uiThread = new Thread(() => main.Invoke(null, new object[] { args })) { IsBackground = true };
            this.uiThread.SetApartmentState(ApartmentState.STA);
            this.uiThread.Start();
        }

        /// <summary>
        /// Gets the main window.
        /// </summary>
        public Form1 Form { get; private set; }

        /// <summary>
        /// Gets the main presenter, found behind the main window's ToggleComPort event.
        /// </summary>
        public MainPresenter Presenter => (MainPresenter)Get<Delegate>(this.Form, "ToggleComPort").Target;

        /// <summary>
        /// Gets the communication model the program created.
        /// </summary>
        public CommunicationModel Communication => Get<CommunicationModel>(this.Presenter, "communicationModel");

        /// <summary>
        /// Gets the navigation model the program created.
        /// </summary>
        public NavigationModel Navigation => Get<NavigationModel>(this.Presenter, "navigationModel");

        /// <summary>
        /// Gets the Navigation tab's view.
        /// </summary>
        public NavigationView NavigationView => (NavigationView)Get<TabPage>(this.Form, "naviTab").Controls[0];

        /// <summary>
        /// Gets the Satellite tab's view.
        /// </summary>
        public SatelliteView SatelliteView => (SatelliteView)Get<TabPage>(this.Form, "satelliteTab").Controls[0];

        /// <summary>
        /// Gets the Utilities tab's view.
        /// </summary>
        public UtilityView UtilityView => (UtilityView)Get<TabPage>(this.Form, "utilityTab").Controls[0];

        /// <summary>
        /// Gets a value indicating whether Program.Main returned.
        /// </summary>
        public bool Ended => !this.uiThread.IsAlive;

        /// <summary>
        /// Gets the status bar's connection text.
        /// </summary>
        public string ConnectionStatus => this.Ui(() => Get<ToolStripStatusLabel>(this.Form, "toolStripStatusLabelOpen").Text);

        /// <summary>
        /// Gets the status bar's protocol text.
        /// </summary>
        public string ProtocolStatus => this.Ui(() => Get<ToolStripStatusLabel>(this.Form, "toolStripStatusLabelProtocol").Text);

        /// <summary>
        /// Gets the lines of the Configuration tab's output.
        /// </summary>
        public string[] ConfigurationOutput => this.Lines(this.Form, "listBox_NMEA_RX");

        /// <summary>
        /// Starts the program and waits for its main window; message boxes shown before it are closed and kept.
        /// </summary>
        /// <param name="devices">The FTDI_DEVICES setting.</param>
        /// <param name="args">The command line arguments.</param>
        /// <returns>The running program.</returns>
        public static ProgramRun Start(string devices, params string[] args)
        {
            return StartIn(devices, null, args);
        }

        /// <summary>
        /// Starts the program in a working directory and waits for its main window.
        /// </summary>
        /// <param name="devices">The FTDI_DEVICES setting.</param>
        /// <param name="workingDirectory">The working directory, null for the test's output folder.</param>
        /// <param name="args">The command line arguments.</param>
        /// <returns>The running program.</returns>
        public static ProgramRun StartIn(string devices, string workingDirectory, params string[] args)
        {
            ProgramRun run = new ProgramRun(devices, workingDirectory, args);
            // The window must have a handle before anything is invoked on it. A window that is
            // merely created is not enough.
            Assert(WaitFor(() => (run.Form = OpenForms().OfType<Form1>().FirstOrDefault(form => form.Visible && form.IsHandleCreated)) != null, 20000), "main window shown");
            Thread.Sleep(300);
            return run;
        }

        /// <summary>
        /// Reads a private field of the program's objects.
        /// </summary>
        /// <typeparam name="T">The field's type.</typeparam>
        /// <param name="owner">The object.</param>
        /// <param name="name">The field name.</param>
        /// <returns>The value.</returns>
        public static T Get<T>(object owner, string name)
        {
            // GetField does not return private fields declared in a base class, so each type up
            // the chain is asked in turn.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (null != field)
                {
                    // For a static field the owner is ignored.
                    return (T)field.GetValue(owner);
                }
            }

            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Polls a condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="timeoutInMs">How long to wait.</param>
        /// <returns>True if the condition came true in time.</returns>
        public static bool WaitFor(Func<bool> condition, int timeoutInMs = 8000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // With a timeout of 0 the condition is never checked and false is returned. Otherwise
            // it is checked about every 50 ms.
            while (watch.ElapsedMilliseconds < timeoutInMs)
            {
                try
                {
                    if (condition())
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // a collection changed while it was read: try again
                }

                Thread.Sleep(50);
            }

            return false;
        }

        /// <summary>
        /// Waits for a message box, closes it and gives its text.
        /// </summary>
        /// <param name="timeoutInMs">How long to wait.</param>
        /// <returns>The text, or null if none came up.</returns>
        public static string CloseMessageBox(int timeoutInMs = 8000)
        {
            Form box = null;
            if (!WaitFor(() => (box = OpenForms().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm")) != null, timeoutInMs))
            {
                return null;
            }

            // The text is read before the box closes, while the field still holds it.
            string text = Get<string>(box, "msgbox_text");
            box.Invoke((Action)box.Close);
            WaitFor(() => !OpenForms().Contains(box), 3000);

            // let the box's modal loop unwind: a window closed inside it would not end Application.Run under Mono
            Thread.Sleep(500);
            return text;
        }

        /// <summary>
        /// Gets the open forms of every UI thread.
        /// </summary>
        /// <returns>A copy of the open forms.</returns>
        public static Form[] OpenForms()
        {
            // The copy lets forms open and close on the UI thread while the caller enumerates the
            // result.
            return Application.OpenForms.Cast<Form>().ToArray();
        }

        /// <summary>
        /// Runs code on the UI thread.
        /// </summary>
        /// <typeparam name="T">The result type.</typeparam>
        /// <param name="function">The code.</param>
        /// <returns>Its result.</returns>
        public T Ui<T>(Func<T> function)
        {
            // Invoke blocks until the UI thread has run the code and rethrows its exception here.
            // Form is set only after StartIn has found the window.
            return (T)this.Form.Invoke(function);
        }

        /// <summary>
        /// Runs code on the UI thread.
        /// </summary>
        /// <param name="action">The code.</param>
        public void Ui(Action action)
        {
            this.Form.Invoke(action);
        }

        /// <summary>
        /// Clicks a button or check box of a view as a user does, on the tab that shows it; a dialog it opens does not block the test.
        /// </summary>
        /// <param name="owner">The view holding the control.</param>
        /// <param name="name">The control's field name.</param>
        public void Click(object owner, string name)
        {
            // BeginInvoke returns at once, so a modal dialog opened by the click does not block
            // the test. An exception thrown inside it does not reach the test.
            this.Form.BeginInvoke((Action)(() =>
            {
                Control control = Get<Control>(owner, name);
                // Every enclosing tab, from inner to outer, is brought to front. PerformClick does
                // nothing for a button that cannot be selected, and a button on a hidden tab
                // cannot be.
                for (Control parent = control.Parent; null != parent; parent = parent.Parent)
                {
                    if (parent is TabPage page)
                    {
                        ((TabControl)page.Parent).SelectedTab = page;
                    }
                }

                if (control is Button button)
                {
                    button.PerformClick();
                }
                else
                {
                    // A check box toggles in OnClick, so this changes it as a user click would.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
                }
            }));
        }

        /// <summary>
        /// Presses keys on a control as a user does.
        /// </summary>
        /// <param name="owner">The view holding the control.</param>
        /// <param name="name">The control's field name.</param>
        /// <param name="keys">The keys, e.g. Ctrl+C.</param>
        public void Press(object owner, string name, Keys keys)
        {
            // OnKeyDown is called directly, so the control needs no focus.
            this.Ui(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>(owner, name), new object[] { new KeyEventArgs(keys) }));
        }

        /// <summary>
        /// Selects an entry of a combo box.
        /// </summary>
        /// <param name="owner">The view holding the combo box.</param>
        /// <param name="name">The combo box's field name.</param>
        /// <param name="text">The entry.</param>
        public void Select(object owner, string name, string text)
        {
            this.Ui(() => Get<ComboBox>(owner, name).SelectedItem = text);
        }

        /// <summary>
        /// Types into a text box.
        /// </summary>
        /// <param name="owner">The view holding the text box.</param>
        /// <param name="name">The text box's field name.</param>
        /// <param name="text">The text.</param>
        public void Type(object owner, string name, string text)
        {
            this.Ui(() => Get<Control>(owner, name).Text = text);
        }

        /// <summary>
        /// Reads the text of a control.
        /// </summary>
        /// <param name="owner">The view holding the control.</param>
        /// <param name="name">The control's field name.</param>
        /// <returns>The text.</returns>
        public string Text(object owner, string name)
        {
            return this.Ui(() => Get<Control>(owner, name).Text);
        }

        /// <summary>
        /// Reads the lines of a list box.
        /// </summary>
        /// <param name="owner">The view holding the list box.</param>
        /// <param name="name">The list box's field name.</param>
        /// <returns>The lines.</returns>
        public string[] Lines(object owner, string name)
        {
            return this.Ui(() => Get<ListBox>(owner, name).Items.Cast<object>().Select(item => item.ToString()).ToArray());
        }

        /// <summary>
        /// Selects the module's port and connects, as a user does.
        /// </summary>
        /// <param name="comPort">The COM name.</param>
        public void Connect(string comPort = "COM3")
        {
            this.Select(this.Form, "comboBox_COMPort", comPort);
            this.Click(this.Form, "button_Connect");
            Assert(WaitFor(() => this.ConnectionStatus == "Connection: Open"), "connection open");
        }

        /// <summary>
        /// Connects to the module and lets it send one message of a protocol, so the program knows it.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="protocol">The protocol the module speaks.</param>
        public void ConnectTo(FakeModule module, CommunicationModel.Protocol protocol)
        {
            this.Connect();
            this.SwitchTo(module, protocol);
        }

        /// <summary>
        /// Lets the module send one message of a protocol and waits for the Configuration tab to follow.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="protocol">The protocol the module speaks.</param>
        public void SwitchTo(FakeModule module, CommunicationModel.Protocol protocol)
        {
            // An NMEA GSA sentence or OSP MID 0x33 is enough for the program to settle on a
            // protocol.
            module.Send(CommunicationModel.Protocol.NMEA == protocol ? FakeModule.Nmea("GPGSA,A,1,,,,,,,,,,,,,,,") : FakeModule.Osp(0x33, 0x00));
            string protocolSpecific = CommunicationModel.Protocol.NMEA == protocol ? "groupBoxTypes" : "btnLowPower";
            // Besides the status text, it waits until a control that only the chosen protocol
            // enables is on, and until sending is enabled.
            Assert(WaitFor(() => this.ProtocolStatus == "Protocol: " + protocol && this.Ui(() => Get<Control>(this.Form, protocolSpecific).Enabled && Get<Control>(this.Form, "button_SendCmd").Enabled)), "protocol " + protocol);
        }

        /// <summary>
        /// Waits for a line of the Configuration tab's output; fails with the output shown.
        /// </summary>
        /// <param name="line">The end of the line, after the time stamp.</param>
        /// <param name="timeoutInMs">How long to wait.</param>
        public void ExpectOutput(string line, int timeoutInMs = 8000)
        {
            // Lines start with a time stamp, so only their end is compared.
            Assert(WaitFor(() => this.ConfigurationOutput.Any(shown => shown.EndsWith(line)), timeoutInMs), line + " in:\n" + string.Join("\n", this.ConfigurationOutput));
        }

        /// <summary>
        /// Closes the main window and waits for Program.Main to return.
        /// </summary>
        public void Dispose()
        {
            // Invoke needs a live handle, so a window already closed is not closed again.
            if (this.Form.IsHandleCreated && !this.Form.IsDisposed)
            {
                this.Ui(this.Form.Close);
            }

            if (!this.uiThread.Join(10000))
            {
                // The open forms are listed because a window still open, such as a message box, is
                // what keeps Main from returning.
                throw new TimeoutException("Program.Main still runs; open: " + string.Join(", ", OpenForms().Select(form => form.GetType().Name + " '" + form.Text + "'")));
            }
        }

        private static void Assert(bool condition, string what)
        {
            if (!condition)
            {
                // The failure is raised as a TimeoutException carrying what was awaited.
                throw new TimeoutException("Timed out waiting for: " + what);
            }
        }
    }
}
