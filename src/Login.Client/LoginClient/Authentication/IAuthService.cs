/*
 * Declares the server calls AuthService makes for methods, auth, logout and the current user, plus
 * its FIDO2 attribute handling.
 */
using System.Threading.Tasks;

namespace Zalrorel.Client.LoginClient.Authentication
{
    public interface IAuthService
    {
        Task<MethodsResponse> GetMethodsAsync();
        Task<AuthResponse> AuthAsync(AuthRequest request);
        Task<LogoutResponse> LogoutAsync();
        Task<bool> HandleFidoCommands(AuthResponse response);
        Task<User> GetUserAsync();
    }
}
