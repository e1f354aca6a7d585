/*
 * Declares lookups for the current locale and for localized texts, authentication messages and
 * method descriptions, and LocalizationService implements them.
 */
using Zalrorel.Client.LoginClient.Authentication;

namespace Zalrorel.Client.LoginClient.Localization
{
    public interface ILocalizationService
    {
        string GetCurrentLocale();
        LocalizedString GetLocalizedString(string key);
        LocalizedString GetLocalizedAuthenticationMessage(string key);
        LocalizedMethod GetLocalizedMethod(AuthMethod method);
    }
}
