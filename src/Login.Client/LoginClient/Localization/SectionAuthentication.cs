/*
 * Authentication section of the localization data: localized methods keyed by method Id, and
 * shared messages keyed by message id.
 */
using System.Collections.Generic;

namespace Zalrorel.Client.LoginClient.Localization
{
    public class SectionAuthentication
    {
        public Dictionary<string, LocalizedMethod> Methods { get; set; } = new Dictionary<string, LocalizedMethod>();
        public Dictionary<string, LocalizedString> Messages { get; set; } = new Dictionary<string, LocalizedString>();
    }
}
