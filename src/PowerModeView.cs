/*
 * Presents a dialog where the user picks a receiver power mode with radio buttons and edits that
 * mode's numeric parameters, exposed as a mode enum and an int array through IPowerModesView.
 * Radio-button changes and the Set button only raise the SelectPowerMode and SetPowerMode events.
 * A subscriber then reads SelectedPowerMode and Parameters, which route to a per-mode getter or
 * setter. The parameter groups share one location, so the SelectedPowerMode setter swaps which
 * group is visible through currentParametersShown and moves the button beneath it. Each accessor
 * that touches controls re-runs itself on the UI thread with Invoke when called from another
 * thread.
 */
using NMEA.OSP;
using System;
using System.Windows.Forms;

namespace NMEA
{
    internal partial class PowerModeView : Form, IPowerModesView
    {
        // delegates for cross threading UI call
        private delegate void SafeEnableView(bool enable);
        /// <summary>
        /// Each delegate matches the signature of the method it wraps, so that method can pass
        /// itself to Control.Invoke and run again on the UI thread.
        /// </summary>
        private delegate int[] SafeGetPtfParameters();
        private delegate int[] SafeGetTrickelParameters();
        private delegate int[] SafeGetLowPowerParameters();
        private delegate int[] SafeGetFullPowerParameters();
        private delegate void SafeSetPtfParameters(int[] parameters);
        private delegate void SafeSetTrickelParameters(int[] parameters);

        // parameter group currently visible
        private GroupBox currentParametersShown;
        
        // events
        public event EventHandler<EventArgs> SelectPowerMode;
        /// <summary>
        /// Raised by the Set button. SelectPowerMode, above, is raised by any radio-button change.
        /// </summary>
        public event EventHandler<EventArgs> SetPowerMode;

        // constructor
        public PowerModeView()
        {
            InitializeComponent();

            // The designer starts every group hidden, so this shows the Push To Fix group and
            // makes it the one the SelectedPowerMode setter hides first.
            currentParametersShown = this.groupBoxPTFParams;
            currentParametersShown.Visible = true;
        }

        public MID218PowerModes.POWER_MODES SelectedPowerMode
        {
            get
            {
                // Stays UNKNOWN when no radio button inside groupBoxPowerModes is checked.
                MID218PowerModes.POWER_MODES result = MID218PowerModes.POWER_MODES.UNKNOWN;

                foreach (Control control in this.groupBoxPowerModes.Controls)
                {
                    // The cast assumes every child of groupBoxPowerModes is a RadioButton; any
                    // other control added to that group would throw InvalidCastException here.
                    RadioButton radioButton = (RadioButton)control;
                    if (GuiControl.GetChecked(radioButton))
                    {
                        // found selected radiobutton
                        if (this.radioButtonPTF.Name == radioButton.Name)
                        {
                            result = MID218PowerModes.POWER_MODES.PUSH_TO_FIXII;
                        }
                        else if (this.radioButtonTrickle.Name == radioButton.Name)
                        {
                            result = MID218PowerModes.POWER_MODES.TRICKLE;
                        }
                        else if (this.radioButtonLowPower.Name == radioButton.Name)
                        {
                            result = MID218PowerModes.POWER_MODES.LOW_POWER;
                        }
                        else if (this.radioButtonFullPower.Name == radioButton.Name)
                        {
                            result = MID218PowerModes.POWER_MODES.FULL_POWER;
                        }
                    }
                }

                return result;
            }
            set
            {
                // Hides the old group first. If value matches no case, currentParametersShown is
                // unchanged and that same group is shown again below.
                this.currentParametersShown.Visible = false;

                switch (value)
                {
                    case MID218PowerModes.POWER_MODES.FULL_POWER:
                        GuiControl.SetChecked(this.radioButtonFullPower, true);
                        currentParametersShown = this.groupBoxFullPowerModeParams;
                        break;
                    case MID218PowerModes.POWER_MODES.PUSH_TO_FIX:
                    case MID218PowerModes.POWER_MODES.PUSH_TO_FIXII:
                        GuiControl.SetChecked(this.radioButtonPTF, true);
                        currentParametersShown = this.groupBoxPTFParams;
                        break;
                    case MID218PowerModes.POWER_MODES.TRICKLE:
                        GuiControl.SetChecked(this.radioButtonTrickle, true);
                        currentParametersShown = this.groupBoxATPParams;
                        break;
                    case MID218PowerModes.POWER_MODES.LOW_POWER:
                        GuiControl.SetChecked(this.radioButtonLowPower, true);
                        currentParametersShown = this.groupBoxPowerModeParams;
                        break;
                }

                this.currentParametersShown.Visible = true;
                // Keeps the button 15 pixels below the visible group. The Push To Fix group at Y
                // 100 with height 117 gives Y 232, and the full-power group with height 62 gives
                // 177.
                this.btnSetMode.Location = new System.Drawing.Point(this.btnSetMode.Location.X, (this.currentParametersShown.Location.Y + this.currentParametersShown.Size.Height + 15));
            }
        }

        public int[] Parameters
        {
            get
            {
                int[] result;

                // The array's shape follows the radio button currently checked. UNKNOWN falls
                // through to the default and yields the one-element full-power array.
                MID218PowerModes.POWER_MODES mode= this.SelectedPowerMode;
                switch (mode)
                {
                    case MID218PowerModes.POWER_MODES.PUSH_TO_FIX:
                    case MID218PowerModes.POWER_MODES.PUSH_TO_FIXII:
                        result = this.GetPtfParameters();
                        break;
                    case MID218PowerModes.POWER_MODES.TRICKLE:
                        result = this.GetTrickelParameters();
                        break;
                    case MID218PowerModes.POWER_MODES.LOW_POWER:
                        result = this.GetLowPowerParameters();
                        break;
                    case MID218PowerModes.POWER_MODES.FULL_POWER:
                    default:
                        result = this.GetFullPowerParameters();
                        break;
                }

                return result;
            }
            set
            {
                // Only the Push To Fix and trickle modes accept values; full power, low power and
                // UNKNOWN discard them.
                MID218PowerModes.POWER_MODES mode = this.SelectedPowerMode;

                switch (mode)
                {
                    case MID218PowerModes.POWER_MODES.PUSH_TO_FIX:
                    case MID218PowerModes.POWER_MODES.PUSH_TO_FIXII:
                        this.SetPtfParameters(value);
                        break;
                    case MID218PowerModes.POWER_MODES.TRICKLE:
                        this.SetTrickelParameters(value);
                        break;
                    case MID218PowerModes.POWER_MODES.FULL_POWER:
                        break;
                }
            }
        }


        #region Private functions

        private int[] GetPtfParameters()
        {
            // When called off the UI thread, the method re-runs itself through Invoke and returns
            // the array built there.
            if (this.groupBoxPTFParams.InvokeRequired)
            {
                SafeGetPtfParameters invoker = new SafeGetPtfParameters(GetPtfParameters);
                return (int[])(this.groupBoxPTFParams.Invoke(invoker));
            }

            // length of array is number of parameters
            int[] parameters = new int[4];

            // get values from GUI
            int tmp;
            
            // The order is period, max off time, max search time, user options. Text that fails to
            // parse leaves its slot at 0, so "abc" as the period with the other defaults yields
            // {0, 30, 120, 0}.
            if (Int32.TryParse(this.textBoxPTFPeriod.Text, out tmp))
            {
                parameters[0] = tmp;
            }

            if (Int32.TryParse(this.textBoxPTFMaxOffTime.Text, out tmp))
            {
                parameters[1] = tmp;
            }

            if (Int32.TryParse(this.textBoxPTFMaxSearchTime.Text, out tmp))
            {
                parameters[2] = tmp;
            }

            if (Int32.TryParse(this.textBoxPTFUserOptions.Text, out tmp))
            {
                parameters[3] = tmp;
            }

            return parameters;
        }

        private void SetPtfParameters(int[] parameters)
        {
            if (this.groupBoxPTFParams.InvokeRequired)
            {
                SafeSetPtfParameters invoker = new SafeSetPtfParameters(SetPtfParameters);
                // Invoke waits until the UI thread has written the boxes before returning.
                this.groupBoxPTFParams.Invoke(invoker, new object[] { parameters });
            }
            else
            {
                // Arrays of any other length are ignored without error, and a null array throws
                // NullReferenceException here.
                if (4 == parameters.Length)
                {
                    this.textBoxPTFPeriod.Text = parameters[0].ToString();
                    this.textBoxPTFMaxOffTime.Text = parameters[1].ToString();
                    this.textBoxPTFMaxSearchTime.Text = parameters[2].ToString();
                    this.textBoxPTFUserOptions.Text = parameters[3].ToString();
                }
            }
        }

        private int[] GetTrickelParameters()
        {
            if (this.groupBoxATPParams.InvokeRequired)
            {
                SafeGetTrickelParameters invoker = new SafeGetTrickelParameters(GetTrickelParameters);
                return (int[])(this.groupBoxATPParams.Invoke(invoker));
            }

            // length of array is number of parameters
            int[] parameters = new int[4];

            // get values from GUI
            int tmp;

            // The slots are the "Rate (s)" box, RF on time in milliseconds, max off time and max
            // search time, in that order. Unparsable text leaves 0.
            if (Int32.TryParse(this.textBoxTrickleDutyCycle.Text, out tmp))
            {
                parameters[0] = tmp;
            }

            if (Int32.TryParse(this.textBoxTrickleOnTime.Text, out tmp))
            {
                parameters[1] = tmp;
            }

            if (Int32.TryParse(this.textBoxTrickleMaxOffTime.Text, out tmp))
            {
                parameters[2] = tmp;
            }

            if (Int32.TryParse(this.textBoxTrickleMaxSearchTime.Text, out tmp))
            {
                parameters[3] = tmp;
            }

            return parameters;
        }

        private void SetTrickelParameters(int[] parameters)
        {
            if (this.groupBoxATPParams.InvokeRequired)
            {
                SafeSetTrickelParameters invoker = new SafeSetTrickelParameters(SetTrickelParameters);
                this.groupBoxATPParams.Invoke(invoker, new object[] { parameters });
            }
            else
            {
                // Uses the same order as GetTrickelParameters, so an array read there and written
                // back here round-trips unchanged when all four values parse.
                if (4 == parameters.Length)
                {
                    this.textBoxTrickleDutyCycle.Text = parameters[0].ToString();
                    this.textBoxTrickleOnTime.Text = parameters[1].ToString();
                    this.textBoxTrickleMaxOffTime.Text = parameters[2].ToString();
                    this.textBoxTrickleMaxSearchTime.Text = parameters[3].ToString();
                }
            }
        }

        private int[] GetLowPowerParameters()
        {
            if (this.groupBoxPowerModeParams.InvokeRequired)
            {
                SafeGetLowPowerParameters invoker = new SafeGetLowPowerParameters(GetLowPowerParameters);
                return (int[])(this.groupBoxPowerModeParams.Invoke(invoker));
            }

            // length of array is number of parameters
            int[] parameters = new int[11];

            // get the value from GUI
            int tmp;

            // SelectedIndex is -1 when nothing is chosen, so slot 0 is -1, 0 for "Full Power Mode"
            // or 1 for "Low Power Mode".
            parameters[0] = comboBoxPowerMode.SelectedIndex;
            // The feature index maps to a bit value: index 1 gives 0x0001 << 1 = 2 and index 2
            // gives 6. Index -1 matches no branch and leaves 0, the same as disabled.
            if (comboBoxModeFeature.SelectedIndex == 0)
            {
                parameters[1] = 0x0000; //SiRFSmartGNSS disabled
            }
            else if (1 == comboBoxModeFeature.SelectedIndex)
            {
                parameters[1] = 0x0001 << 1; //SiRFSmartGNSS I
            }
            else if (2 == comboBoxModeFeature.SelectedIndex)
            {
                parameters[1] = 0x0006; //SiRFSmartGNSS II
            }

            // The version box is disabled for the user, so this slot carries whatever text the
            // code has set there, initially "0".
            if (Int32.TryParse(this.textBoxVersion.Text, out tmp))
            {
                parameters[2] = tmp;
            }

            if (Int32.TryParse(this.textBoxRate.Text, out tmp))
            {
                parameters[3] = tmp;
            }

            if (Int32.TryParse(this.textBoxUseMask.Text, out tmp))
            {
                parameters[4] = tmp;
            }

            if (Int32.TryParse(this.textBoxMaxSearchTime.Text, out tmp))
            {
                parameters[5] = tmp;
            }

            if (Int32.TryParse(this.textBoxMaxOffTime.Text, out tmp))
            {
                parameters[6] = tmp;
            }

            if (Int32.TryParse(this.textBoxMicroTimeout.Text, out tmp))
            {
                parameters[7] = tmp;
            }

            if (Int32.TryParse(this.textBoxMicroControl.Text, out tmp))
            {
                parameters[8] = tmp;
            }

            // The on-time combo is editable, so its Text is parsed rather than its index. Picking
            // "300" gives 300, while typed text that fails to parse leaves 0.
            if (Int32.TryParse(this.comboBoxTrickleOnTime.Text, out tmp))
            {
                parameters[9] = tmp;
            }

            if (Int32.TryParse(this.textBoxPTFOptions.Text, out tmp))
            {
                parameters[10] = tmp;
            }

            return parameters;
        }

        private int[] GetFullPowerParameters()
        {
            // This list is a DropDownList, so only its three items can be chosen. With no
            // selection the index is -1, no branch below matches, and slot 0 stays 0.
            if (this.groupBoxFullPowerModeParams.InvokeRequired)
            {
                SafeGetFullPowerParameters invoker = new SafeGetFullPowerParameters(GetFullPowerParameters);
                return (int[])(this.groupBoxFullPowerModeParams.Invoke(invoker));
            }

            // length of array is number of parameters
            int[] parameters = new int[1];

            // get the value from GUI
            if (comboBoxFullPowerFeature.SelectedIndex == 0)
            {
                parameters[0] = 0x0000; //SiRFSmartGNSS disabled
            }
            else if (1 == comboBoxFullPowerFeature.SelectedIndex)
            {
                parameters[0] = 0x0001 << 1; //SiRFSmartGNSS I
            }
            else if (2 == comboBoxFullPowerFeature.SelectedIndex)
            {
                parameters[0] = 0x0006; //SiRFSmartGNSS II
            }
            return parameters;
        }
        #endregion

        #region For showing/hiding view

        public void EnableView(bool enable)
        {
            if (this.InvokeRequired)
            {
                SafeEnableView method = new SafeEnableView(EnableView);

                // the view has maybe been disposed before this invoke was called, so catch
                // exception which may be due to this
                try
                {
                    // Invoke blocks the calling thread until the delegate finishes; for enable
                    // that means until the modal dialog closes.
                    this.Invoke(method, new object[] { enable });
                }
                catch (ObjectDisposedException)
                { }
            }
            else
            {
                if (enable && !this.Visible)
                {
                    // ShowDialog is modal and returns only once the form closes. The Visible check
                    // makes a repeated enable call on an open dialog do nothing.
                    this.ShowDialog();
                    return;
                }

                // Disabling a view that is not visible does nothing.
                if (!enable && this.Visible)
                {
                    this.Close();
                    return;
                }
            }
        }

        #endregion


        /// <summary>
        /// All four power-mode radio buttons share this handler. CheckedChanged fires for both the
        /// button being cleared and the one being checked, so one switch raises SelectPowerMode
        /// twice.
        /// </summary>
        private void radioButtonPTF_CheckedChanged(object sender, System.EventArgs e)
        {
            if (null != this.SelectPowerMode)
            {
                this.SelectPowerMode(this, EventArgs.Empty);
            }
        }

        private void BtnSetMode_Click(object sender, EventArgs e)
        {
            // The event carries no payload; a handler reads SelectedPowerMode and Parameters back
            // from the view to learn what to apply.
            if (null != this.SetPowerMode)
            {
                this.SetPowerMode(this, EventArgs.Empty);
            }
        }
    }
}
