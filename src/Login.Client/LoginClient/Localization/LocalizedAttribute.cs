/*
 * Localized form of one challenge attribute: an input type plus per-locale label and placeholder
 * texts.
 */
namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizedAttribute
    {
        public string Name { get; set; }
        public int SortOder { get; set; }
        public string InputType { get; set; }
        public LocalizedString Text { get; set; }
        public LocalizedString PlaceHolder { get; set; }
    }
}
