/*
 * Adds an empty constructor and two empty event handlers to the generated Settings class; the
 * constructor attaches neither handler.
 */
namespace NMEA.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
    }
}
