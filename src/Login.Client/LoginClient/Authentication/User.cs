namespace Zalrorel.Client.LoginClient.Authentication
{
    /// <summary>
    /// Identity returned by the whoami GET. Deserialization leaves any property the server omits as
    /// null. Use UserId rather than Username as a key, since Username may repeat.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The unique identification for this user, whether username, guid, or other
        /// subject id.  Usually the same as Username, but can be any subject id.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// The nominal username, generally not guaranteed to be unique.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The user-facing name that may have spaces, etc., e.g. "John Q. Public"
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The email address associated with the session.
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// The mobile phone, if available, associated with the session.
        /// </summary>
        public string MobilePhone { get; set; }

        /// <summary>
        /// Comma separated list of authentication paths that contributed to this session
        /// during its creation (for left-right session merges).
        /// </summary>
        public string[] AuthenticatedWith { get; set; }
    }
}
