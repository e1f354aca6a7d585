namespace Zalrorel.Client.LoginClient.Authentication
{
    /// <summary>
    /// Starts at 1, so a missing value deserializes to an unnamed 0, which ToString prints as "0".
    /// </summary>
    public enum UserMessageType
    {
        Information = 1,
        Warning = 2,
        Error = 3,
        Success = 4
    };

    public class UserMessage
    {
        /// <summary>
        /// Type of message.
        /// </summary>
        public UserMessageType MessageType { get; set; }

        /// <summary>
        /// Just the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The full message.
        /// </summary>
        public string DetailedMessage { get; set; }

        /// <summary>
        /// The incident id for the exception.
        /// </summary>
        public string IncidentId { get; set; }

        /// <summary>
        /// Null parts print empty: Error with only Message "Bad code" gives "Error : Bad code () ".
        /// </summary>
        public override string ToString()
        {
            return $"{MessageType} : {Message} ({DetailedMessage}) {IncidentId}";
        }
    }
}
