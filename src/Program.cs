using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace NMEA
{
    static class Program
    {
		[STAThread]
		static void Main(string[] args)
        {
			try {
				bool Qualification = false;
				bool thyoneConfig = false;
				// Only args[0] is checked, so the two flags exclude each other and later arguments
				// are ignored.
				if (args.Length > 0) {
					if ("-qualification" == args[0])
						Qualification = true;
					if ("-thyoneConfig" == args[0])
						thyoneConfig = true;
				}

				//Always use US culture for proper resolution of decimal and comma separated values
				System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
				// Setting the defaults affects only threads that have no explicit culture set yet.
				System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

				// Enabling Windows XP visual effects before any controls are created
				Application.EnableVisualStyles();
                // This must be called before the first window is created, or WinForms throws
                // InvalidOperationException.
                Application.SetCompatibleTextRenderingDefault(false);

                // Creates the MVP for Main form and it's child views and the MVP for CommunicationModel

                NavigationModel NavModel = new NavigationModel();
                CommunicationModel Model = new CommunicationModel();
                Form1 View = new Form1();
                MainPresenter NMEA_Main = new MainPresenter(View, NavModel, Model);

                NavigationView NavView = new NavigationView();
                ConfigurationPresenter ConfigPresenter = new ConfigurationPresenter(View, NavModel, Model, Qualification, thyoneConfig);
                NMEA_Main.AddConfigurationPresenter(ConfigPresenter);


                NavigationPresenter NavPresenter = new NavigationPresenter(NavView, NavModel);
                NMEA_Main.AddNavigatorPresenter(NavPresenter);

                SatelliteView SatView = new SatelliteView();
                // These presenters are not stored here. They stay alive only through references
                // their constructors create.
                new SatellitePresenter(SatView, NavModel);

                UtilityView UtilView = new UtilityView();
                new MeasurementPresenter(UtilView, Model, NavModel);
                new CustomCommandsPresenter(UtilView);

                // Add created child views to the main form
                View.AddNavigationView(NavView);
                View.AddSatelliteView(SatView);
                View.AddConfigurationView(null);
                View.AddMeasurementView(UtilView);
                View.AddAboutView(new AboutView());
                // Running the Main GUI
                Application.Run(View);

            }
			catch(Exception ex) {
				// Any startup exception, or one that escapes Application.Run, is shown in a
				// dialog, and then Main returns.
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
        }
    }


}
