/*
 * Holds one static AppResources instance shared by every LocalizedStrings object and returns it
 * through an instance property.
 */
namespace QRCode.Resources.Strings
{

    public class LocalizedStrings
    {
        public LocalizedStrings()
        {
        }

        private static AppResources localizedresources = new AppResources();

        public AppResources Localizedresources { get { return localizedresources; } }
    }
}
