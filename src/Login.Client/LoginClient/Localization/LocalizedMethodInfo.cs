/*
 * Holds a method's per-locale description and an optional localized link.
 */
namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizedMethodInfo
    {
        public LocalizedString Description { get; set; }
        public LocalizedUri Link { get; set; }
    }
}
