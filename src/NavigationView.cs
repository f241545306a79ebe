/*
 * A WinForms control that shows navigation data and raises events for whoever drives it. Its Show
 * and Enable methods write values into the designer's controls through GuiControl helpers, and its
 * click and key handlers raise events through EventHelper or directly. The navigationRX list box
 * is its one piece of shared state: NavOutput adds lines to it, GetSelectedNavigationOutput reads
 * its selection, and Clear empties it. The constructor must run InitializeComponent first, because
 * that call creates every control and attaches the handlers.
 */
using System;
using System.Windows.Forms;

namespace NMEA
{
    public partial class NavigationView : UserControl, INavigationView
    {
        public event EventHandler<EventArgs> ShowLocatioOnMaps;

        public event EventHandler<EventArgs> ViewActivated;
        public event EventHandler<EventArgs> ViewDeactivated;
        public event EventHandler<EventArgs> ToggleOutput;
        public event EventHandler<EventArgs> ToggleInterpreteOutput;
        public event EventHandler<EventArgs> CopySelectionToClipboard;

        public NavigationView()
        {
            InitializeComponent();
        }

        public void ShowError(string errorMessage)
        {
            GuiControl.ShowMessageBox(this, errorMessage);
        }

        public void NavOutput(string text)
        {
            GuiControl.WriteToListBox(this.navigationRX, text, 100);
        }

        /// <summary>
        /// Reads the list box's current selection, so a CopySelectionToClipboard subscriber can use
        /// it.
        /// </summary>
        public string GetSelectedNavigationOutput()
        {
            return GuiControl.GetSelectedItemsAsString(this.navigationRX);
        }

        /// <summary>
        /// The output checkbox has AutoCheck turned off, so a click does not change its tick. Its
        /// state changes only when this method is called.
        /// </summary>
        public void EnableNavOutput(bool enable)
        {
            GuiControl.SetCheckboxChecked(this.checkboxEnableOutput, enable);
        }

        /// <summary>
        /// The box is labelled raw, so the value is inverted: enable true leaves it unchecked.
        /// </summary>
        public void EnableNavInterpreteOutput(bool enable)
        {
            GuiControl.SetCheckboxChecked(this.checkBoxRaw, !enable);
        }

        public void ShowLocation(string latitude, string longitude, string altitude)
        {
            GuiControl.SetControlText(this.textBoxLongitude, longitude);
            GuiControl.SetControlText(this.textBoxLatitude, latitude);
            GuiControl.SetControlText(this.textBoxAltitude, altitude);            
        }

        public void ShowNumberOfSatellites(int numberOfSatellites)
        {
            GuiControl.SetControlText(this.textBoxNrSatellites, numberOfSatellites.ToString());
        }

        public void ShowFixMode(string fixMode)
        {
            GuiControl.SetControlText(this.textBoxFixMode, fixMode);
        }

        public void ShowLinkQuality(string linkQuality)
        {
            GuiControl.SetTextBoxValue(this.textBoxLinkQuality, linkQuality);
        }

        /// <summary>
        /// Puts the three DOP values in the link-quality box's tooltip, one per line, rather than
        /// in a text box.
        /// </summary>
        public void ShowDOP(string verticalDOP, string horizontalDOP, string positionDOP)
        {
            GuiControl.SetToolTip(this.toolTipLinkQuality, this.textBoxLinkQuality,
                "Vertical DOP: " + verticalDOP + Environment.NewLine +
                "Horizonzal DOP: " + horizontalDOP + Environment.NewLine +
                "Position DOP: " + positionDOP);
        }

        public void ShowDateTime(string date, string time)
        {
            GuiControl.SetControlText(labelUtcDate, "Date: " + date);
            GuiControl.SetControlText(labelUtcTime, "Time: " + time);
        }

        public void ShowDirection(string course, string speedInKmH)
        {
            GuiControl.SetControlText(textBoxCourse, course);
            GuiControl.SetControlText(textBoxSpeed, speedInKmH);
        }

        void Button_ShowOnMap_Click(object sender, EventArgs e)
        {
            EventHelper.InvokeEventsInThread(ShowLocatioOnMaps, this, EventArgs.Empty);
        }

        /// <summary>
        /// Attached to Click in the designer, so setting Checked in code through
        /// EnableNavInterpreteOutput does not raise this event again.
        /// </summary>
        void CheckBoxRaw_CheckedChanged(object sender, EventArgs e)
        {
            EventHelper.InvokeEventsInThread(ToggleInterpreteOutput, this, EventArgs.Empty);
        }

        void CheckboxEnableOutput_Click(object sender, EventArgs e)
        {
            EventHelper.InvokeEventsInThread(ToggleOutput, this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the list here without raising any event.
        /// </summary>
        void BtnClearOutput_Click(object sender, EventArgs e)
        {
            this.navigationRX.Items.Clear();
        }

        /// <summary>
        /// Ctrl+C raises the copy event directly; with no subscribers, nothing happens.
        /// </summary>
        void ListBox_RX_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                this.CopySelectionToClipboard?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
