using System.Reflection;
using System.Windows.Forms;

namespace NMEA
{
    /// <summary>
    /// The Support tab: names the program, its version and the modules it supports.
    /// </summary>
    public class AboutView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutView"/> class.
        /// </summary>
        public AboutView()
        {
            // The label fills the whole tab. The version shown is read from the executing
            // assembly's metadata, so it changes with the assembly version and needs no edit to
            // this text.
            Label labelAbout = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(20),
                Text = "IXTATRO - Priviro Elektronik Navigation and Satellite Software\r\n\r\n" +
                    "Version " + Assembly.GetExecutingAssembly().GetName().Version + "\r\n\r\n" +
                    "Configures and monitors SiRF based GNSS modules (Erinome-I, Erinome-II, Elara-I, Elara-II)\r\n" +
                    "connected through an FTDI USB cable, in NMEA and in SiRF binary (OSP).",
            };
            this.Controls.Add(labelAbout);
        }
    }
}
