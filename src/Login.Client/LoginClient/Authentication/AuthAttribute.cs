/*
 * One named challenge field exchanged with the server, with its value, a validation error text and
 * a persisted flag.
 */
namespace Zalrorel.Client.LoginClient.Authentication
{
    public class AuthAttribute
    {
        public string Auxillary { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string ValidationError { get; set; }

        public bool Persisted { get; set; }
    }
}
