namespace Zalrorel.Client.LoginClient.Authentication
{
    /// <summary>
    /// Server-pushed notification that wraps a UserMessage and records where it came from.
    /// </summary>
    public class PushMessage
    {
        /// <summary>
        /// Message source (where pushed from; SignalR/NATS).
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Generic message for display
        /// </summary>
        public UserMessage Message { get; set; }
    }
}
