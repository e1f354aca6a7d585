/*
 * Root of the downloaded localization data; both sections start empty, so lookups still work when
 * the JSON leaves them out.
 */
using System.Collections.Generic;

namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizationData
    {
        public SectionAuthentication Authentication { get; set; } = new SectionAuthentication();
        public Dictionary<string, LocalizedString> Texts { get; set; } = new Dictionary<string, LocalizedString>();
    }
}
