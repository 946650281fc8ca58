/*
 * Lets callers switch the UI culture and tells listeners to re-read the shared resources object. A
 * static helper looks up one string by key through the shared resource manager.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace QuranWindows.Strings
{
    public class LocalizedStrings : INotifyPropertyChanged
    {
       private static ResourceManager resourceManager = Properties.Resources.ResourceManager;
       /// <summary>
       /// Static, so all instances share one Resources object.
       /// </summary>
       private static Properties.Resources _localizedResources = new Properties.Resources();

       public Properties.Resources LocalizedResources { get { return _localizedResources; } }

        public event PropertyChangedEventHandler PropertyChanged;
        public void ChangeCulture(string cultureName)
        {
            // An unknown culture name throws here, so the culture stays as it was and no
            // notification is raised.
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(cultureName);
            // Raised only after the switch, so listeners that re-read LocalizedResources get the
            // new culture's strings.
            OnPropertyChanged(nameof(LocalizedResources));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// An unknown key returns null rather than throwing.
        /// </summary>
        public static string GetString(string resource)
        {
            // A null key throws here, before the resource manager runs.
            return resourceManager.GetString(resource.ToString());
        }
    }
}
