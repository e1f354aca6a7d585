/*
 * Answers localization lookups from one LocalizationData object and a fixed locale string. Text
 * and authentication message lookups return null for a null, empty or unknown key. Method lookups
 * copy the AuthMethod's Id and Path onto the matching LocalizedMethod before returning it.
 */
using System;
using System.Linq;
using Common;
using Zalrorel.Client.LoginClient.Authentication;

namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizationService : ILocalizationService
    {
        private readonly LocalizationData _localization;
        private readonly string _currentLocale;

        public LocalizationService(LocalizationData localizationData, string currentLocale)
        {
            DesignByContract.Requires<ArgumentNullException>(localizationData != null);

            _localization = localizationData;
            _currentLocale = currentLocale;
        }

        public string GetCurrentLocale()
        {
            return _currentLocale;
        }

        public LocalizedString GetLocalizedString(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            return _localization.Texts.TryGetValue(key, out var localized) ? localized : null;
        }

        public LocalizedString GetLocalizedAuthenticationMessage(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            return _localization.Authentication.Messages.TryGetValue(key, out var localized) ? localized : null;
        }

        public LocalizedMethod GetLocalizedMethod(AuthMethod method)
        {
            // This scans the dictionary rather than indexing it; an unknown Id yields the default
            // pair, whose Value is null.
            var localized = _localization.Authentication.Methods
                .FirstOrDefault(m => m.Key == method.Id).Value;

            if (localized != null)
            {
                // This writes onto the entry held in the shared data, so later lookups of the same
                // key see these values until they are overwritten.
                localized.Id = method.Id;
                localized.Path = method.Path;
            }

            return localized;
        }
    }
}
