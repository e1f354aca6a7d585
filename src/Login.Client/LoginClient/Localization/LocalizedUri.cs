/*
 * Pairs per-locale link targets with per-locale link texts.
 */
namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizedUri
    {
        public LocalizedString Uri { get; set; }
        public LocalizedString Text { get; set; }
    }
}
