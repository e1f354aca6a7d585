/*
 * Turns localization lookups into display strings with fallbacks and accepts a null service. Each
 * helper reads the current locale, using "default" when the service or its locale is null. It then
 * fetches a LocalizedString, which maps locales to text, and takes that locale's entry. A missing
 * entry falls back to the key, the method Id or the attribute name, except for image URIs and
 * buttons, which return null. Message lookups try the method's own messages before the shared
 * authentication messages.
 */
using System.Collections.Generic;
using System.Linq;
using Zalrorel.Client.LoginClient.Authentication;

namespace Zalrorel.Client.LoginClient.Localization
{
    public static class LocalizationServiceExtensions
    {
        /// <summary>
        /// Example: with locale "fr" and texts["title"] = {"en": "Hi"}, this returns defaultValue,
        /// or "title" when no default is given, because only an exact locale key matches and no
        /// "default" entry is tried.
        /// </summary>
        public static string GetString(this ILocalizationService localizationService, string key, string defaultValue = null)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedString(key);
            defaultValue = defaultValue ?? key;
            return value != null && value.TryGetValue(locale, out var text) ? text : defaultValue;
        }

        /// <summary>
        /// Falls back to the method Id when there is no display name for the exact locale.
        /// </summary>
        public static string GetMethodName(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var name = localizationService?.GetLocalizedMethod(method)?.DisplayName;
            return name != null && name.TryGetValue(locale, out var text) ? text : method.Id;
        }

        public static string GetMethodImageUri(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            // Unlike the text helpers, this returns null rather than the Id when any step in the
            // chain, or the locale entry, is missing.
            return localizationService?.GetLocalizedMethod(method)?.ImageUrl?.Uri?.GetValueOrDefault(locale);
        }

        /// <summary>
        /// The title, subtitle and info helpers below follow the same pattern, each falling back to
        /// the method Id.
        /// </summary>
        public static string GetMethodTitle(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedMethod(method)?.Title;
            return value != null && value.TryGetValue(locale, out var text) ? text : method.Id;
        }

        public static string GetMethodSubTitle(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedMethod(method)?.SubTitle;
            return value != null && value.TryGetValue(locale, out var text) ? text : method.Id;
        }

        public static string GetMethodInfoDescription(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedMethod(method)?.Info?.Description;
            return value != null && value.TryGetValue(locale, out var text) ? text : method.Id;
        }

        public static string GetMethodInfoUri(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedMethod(method)?.Info?.Link?.Uri;
            return value != null && value.TryGetValue(locale, out var text) ? text : method.Id;
        }

        public static string GetMethodInfoUriText(this ILocalizationService localizationService, AuthMethod method)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedMethod(method)?.Info?.Link?.Text;
            return value != null && value.TryGetValue(locale, out var text) ? text : method.Id;
        }

        /// <summary>
        /// Returns null when the service, the localized method or the attribute key is missing.
        /// </summary>
        public static LocalizedAttribute GetLocalizedAttribute(this ILocalizationService localizationService, AuthMethod method, string attributeName)
        {
            var localizedMethod = localizationService?.GetLocalizedMethod(method);

            return localizedMethod?.Attributes.FirstOrDefault(a => a.Key == attributeName).Value;
        }

        /// <summary>
        /// Returns null when no localized attribute exists; no default input type is applied here.
        /// </summary>
        public static string GetAttributeInputType(this ILocalizationService localizationService, AuthMethod method, AuthAttribute attribute)
        {
            var localizedAttribute = localizationService?.GetLocalizedAttribute(method, attribute.Name);

            return localizedAttribute?.InputType;
        }

        /// <summary>
        /// Falls back to the raw attribute name, so an unknown attribute named x is shown as x.
        /// </summary>
        public static string GetAttributeName(this ILocalizationService localizationService, AuthMethod method, AuthAttribute attribute)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedAttribute(method, attribute.Name)?.Text;
            return value != null && value.TryGetValue(locale, out var text) ? text : attribute.Name;
        }

        public static string GetAttributePlaceHolder(this ILocalizationService localizationService, AuthMethod method, AuthAttribute attribute)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.GetLocalizedAttribute(method, attribute.Name)?.PlaceHolder;
            return value != null && value.TryGetValue(locale, out var text) ? text : attribute.Name;
        }

        /// <summary>
        /// Method-specific messages take priority: an id found under the method wins, otherwise the
        /// shared authentication messages are tried, and a null method goes straight to the shared
        /// set.
        /// </summary>
        public static LocalizedString GetLocalizedAuthMethodMessageEx(this ILocalizationService localizationService, AuthMethod method, string messageId)
        {
            LocalizedString message = null;
            if (method != null)
            {
                var localizedMethod = localizationService?.GetLocalizedMethod(method);
                message = localizedMethod?.Messages.FirstOrDefault(kvp => kvp.Key == messageId).Value;
            }

            if (message == null)
                message = localizationService?.GetLocalizedAuthenticationMessage(messageId);

            return message;
        }

        /// <summary>
        /// Returns messageId itself when neither set has text for the exact locale.
        /// </summary>
        public static string GetLocalizedAuthMethodMessage(this ILocalizationService localizationService, AuthMethod method, string messageId)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            LocalizedString message = localizationService?.GetLocalizedAuthMethodMessageEx(method, messageId);

            return message != null && message.TryGetValue(locale, out var text) ? text : messageId;
        }

        /// <summary>
        /// Uses the server's message text as the lookup id; unlike the string overload, this
        /// returns null rather than an id when the message, its text or the service is null.
        /// </summary>
        public static string GetLocalizedAuthMethodMessage(this ILocalizationService localizationService, AuthMethod method, UserMessage message)
        {
            string messageId = message?.Message;
            if (messageId == null)
                return null;

            if (localizationService == null)
                return null;

            return localizationService.GetLocalizedAuthMethodMessage(method, messageId);
        }

        /// <summary>
        /// Returns null when the button or its locale entry is missing; there is no fallback text.
        /// </summary>
        public static string GetMethodButton(this ILocalizationService localizationService, AuthMethod method, string buttonName)
        {
            var locale = localizationService?.GetCurrentLocale() ?? "default";
            var value = localizationService?.
                GetLocalizedMethod(method)?.
                Buttons.GetValueOrDefault(buttonName);
            return value?.GetValueOrDefault(locale);
        }
        /// <summary>
        /// The three wrappers fix the button key to "submit", "cancel" or "back", which has to
        /// match a key in the method's Buttons dictionary.
        /// </summary>
        public static string GetMethodSubmitButton(this ILocalizationService localizationService, AuthMethod method)
        {
            return GetMethodButton(localizationService, method, "submit");
        }
        public static string GetMethodCancelButton(this ILocalizationService localizationService, AuthMethod method)
        {
            return GetMethodButton(localizationService, method, "cancel");
        }
        public static string GetMethodBackButton(this ILocalizationService localizationService, AuthMethod method)
        {
            return GetMethodButton(localizationService, method, "back");
        }
    }
}
