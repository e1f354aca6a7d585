/*
 * Maps locale codes to text; a lookup needs an exact match on the locale key.
 */
using System.Collections.Generic;

namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizedString : Dictionary<string, string> { }
}
