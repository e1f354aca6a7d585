namespace Zalrorel.Client.LoginClient.Authentication
{
    /// <summary>
    /// Body posted to forms/auth; AuthResponse extends it, so a response can be posted back as a
    /// request.
    /// </summary>
    public class AuthRequest
    {
        /// <summary>
        /// The AuthAttributes provided for decomposition.  May be empty.
        /// </summary>
        public AuthAttribute[] ChallengeAttributes { get; set; } = new AuthAttribute[0];

        public bool Cancel { get; set; }
        public string SelectedMethodAndPath { get; set; }
        public string StartupParams { get; set; }
    }
}
