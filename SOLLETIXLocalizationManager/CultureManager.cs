using System.Globalization;

namespace SOLLETIXLocalizationManager
{
    /// <summary>
    /// The culture the application's texts are shown in: the thread's UI culture until the
    /// application sets one.
    /// </summary>
    public static class CultureManager
    {
        private static CultureInfo applicationUICulture;

        public static CultureInfo ApplicationUICulture
        {
            get { return applicationUICulture ?? CultureInfo.CurrentUICulture; }
            set { applicationUICulture = value; }
        }
    }
}
