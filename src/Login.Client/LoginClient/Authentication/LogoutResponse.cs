/*
 * Carries only the AuthState that the logout call returns.
 */
namespace Zalrorel.Client.LoginClient.Authentication
{
    public class LogoutResponse
    {
        public AuthState AuthState { get; set; }
    }
}
