namespace Zalrorel.Client.LoginClient.Authentication
{
    /// <summary>
    /// Reply to forms/methods; ChallengeMethods can be null, and the extension method tolerates
    /// that.
    /// </summary>
    public class MethodsResponse
    {
        /// <summary>
        /// The list of authentication methods supported/allowed for this application.
        /// </summary>
        public AuthMethod[] ChallengeMethods { get; set; }

        public AuthState AuthState { get; set; }

        public bool LaunchExternal { get; set; }

        public string LaunchUri { get; set; }
    }
}
