// Stand-in for WPFLocalizeExtension's LocalizeDictionary: holds the app's culture and, when
// SetCurrentThreadCulture is true, makes it the current thread's culture and UI culture.
using System.Globalization;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        private LocalizeDictionary()
        {
        }

        public bool SetCurrentThreadCulture { get; set; }

        public CultureInfo Culture
        {
            get => _culture;
            set
            {
                _culture = value;
                if (SetCurrentThreadCulture)
                {
                    Thread.CurrentThread.CurrentCulture = value;
                    Thread.CurrentThread.CurrentUICulture = value;
                }
            }
        }
    }
}
