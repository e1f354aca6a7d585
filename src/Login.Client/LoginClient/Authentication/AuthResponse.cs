namespace Zalrorel.Client.LoginClient.Authentication
{
    /// <summary>
    /// Reply from forms/auth; HandleFidoCommands acts on it only when AuthState is PathInProgress.
    /// </summary>
    public class AuthResponse : AuthRequest
    {
        /// <summary>
        /// Contains messages to be passed up to the user via display or other communications means.
        /// </summary>
        public UserMessage Message { get; set; }
        public AuthState AuthState { get; set; }
        public bool LaunchExternal { get; set; }
        public string LaunchUri { get; set; }
        public bool PollServer { get; set; }
    }
}
