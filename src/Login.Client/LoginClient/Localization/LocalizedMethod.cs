/*
 * Localized presentation of one authentication method, as read from the localization data.
 * LocalizationService fills Id and Path from the AuthMethod being looked up. The dictionaries
 * start empty, so key lookups still work when the JSON leaves them out.
 */
using System.Collections.Generic;

namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizedMethod
    {
        public string Id { get; set; }
        public string Path { get; set; }
        public LocalizedString DisplayName { get; set; }
        public LocalizedString Title { get; set; }
        public LocalizedString SubTitle { get; set; }
        public int SortOrder { get; set; }
        public LocalizedUri ImageUrl { get; set; }
        public LocalizedMethodInfo Info { get; set; }

        public Dictionary<string, LocalizedButton> Buttons { get; set; } = new Dictionary<string, LocalizedButton>();
        public Dictionary<string, LocalizedAttribute> Attributes { get; set; } = new Dictionary<string, LocalizedAttribute>();
        public Dictionary<string, LocalizedString> Messages { get; set; } = new Dictionary<string, LocalizedString>();
    }
}
