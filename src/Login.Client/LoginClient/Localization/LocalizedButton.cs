/*
 * A per-locale button text that adds nothing to LocalizedString.
 */
namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizedButton : LocalizedString
    {
        public LocalizedButton()
        {
        }
    }
}
