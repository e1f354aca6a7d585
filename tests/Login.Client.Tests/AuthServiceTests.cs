/*
 * Drives AuthService over real HTTP against a stub LoginServer started on a loopback port for each
 * test. The tests cover method listing, password sign-in through logout, password errors, FIDO2
 * registration followed by login, and a wrong mount path. Each test owns its server and disposes
 * it with await using, and each Build makes a new LoginServer, so sessions, challenges and
 * registered keys never carry over between tests. The helpers build requests, and AnswerFidoAsync
 * runs one FIDO round trip.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;
using Zalrorel.Client.LoginClient.Authentication;

namespace Zalrorel.Client.LoginClient.Tests
{
    public class AuthServiceTests
    {
        /// <summary>
        /// The default "api" matches the stub server's /api routes; WrongMountPathFails passes
        /// another mount to check how requests that miss them come back.
        /// </summary>
        private static AuthService CreateAuthService(WebApplication server, string baseUri = "api")
        {
            return new AuthService(NullLogger<AuthService>.Instance, TestServer.Configure(server, baseUri));
        }

        private static AuthRequest Request(string methodAndPath, params AuthAttribute[] attributes)
        {
            return new AuthRequest { SelectedMethodAndPath = methodAndPath, ChallengeAttributes = attributes };
        }

        private static AuthAttribute Attribute(string name, string value)
        {
            return new AuthAttribute { Name = name, Value = value };
        }

        /// <summary>
        /// Requires HandleFidoCommands to report that it answered something, then posts the same
        /// method and attributes back; the later asserts expect the answer to be in those
        /// attributes.
        /// </summary>
        private static async Task<AuthResponse> AnswerFidoAsync(AuthService authService, AuthResponse response)
        {
            Assert.True(await authService.HandleFidoCommands(response));
            return await authService.AuthAsync(Request(response.SelectedMethodAndPath, response.ChallengeAttributes));
        }

        [Fact]
        public async Task MethodsAreListed()
        {
            await using var server = await TestServer.StartAsync();

            var methods = await CreateAuthService(server).GetMethodsAsync();

            // The order follows the server's list, password before fido2.
            Assert.Equal(new[] { "password", "fido2" }, methods.ChallengeMethods.Select(m => m.Id));
        }

        [Fact]
        public async Task PasswordSignInGivesTheUserUntilLogout()
        {
            await using var server = await TestServer.StartAsync();
            var authService = CreateAuthService(server);

            // A request without attributes gets both empty fields back with no validation errors,
            // because the server marks fields "required" only when the request carried attributes.
            var asked = await authService.AuthAsync(Request("password@default"));
            Assert.Equal(AuthState.PathInProgress, asked.AuthState);
            Assert.Equal(new[] { "username", "password" }, asked.ChallengeAttributes.Select(a => a.Name));
            // Filling by index relies on the username-then-password order asserted just above.
            asked.ChallengeAttributes[0].Value = "alice";
            asked.ChallengeAttributes[1].Value = "secret";
            var response = await authService.AuthAsync(Request(asked.SelectedMethodAndPath, asked.ChallengeAttributes));
            Assert.Equal(AuthState.PathComplete, response.AuthState);

            // This succeeds because the HttpClient's default handler keeps the session cookie set
            // at sign-in and sends it on later requests.
            var user = await authService.GetUserAsync();
            Assert.Equal("Alice Martin", user.DisplayName);
            // SignIn replaces AuthenticatedWith with the single method just used.
            Assert.Equal(new[] { "password@default" }, user.AuthenticatedWith);
            Assert.Equal(AuthState.LogoutCompleted, (await authService.LogoutAsync()).AuthState);
            // Logout removed the session, so the unauthorized answer surfaces as
            // HttpRequestException, and a second logout finds no session and reports LogoutFailed.
            await Assert.ThrowsAsync<HttpRequestException>(() => authService.GetUserAsync());
            Assert.Equal(AuthState.LogoutFailed, (await authService.LogoutAsync()).AuthState);
        }

        [Fact]
        public async Task PasswordErrorsAreReported()
        {
            await using var server = await TestServer.StartAsync();
            var authService = CreateAuthService(server);

            // Three independent requests: a wrong password fails outright, an empty one is asked
            // for again, and Cancel wins before any attribute is read.
            var wrong = await authService.AuthAsync(Request("password@default", Attribute("username", "alice"), Attribute("password", "wrong")));
            var empty = await authService.AuthAsync(Request("password@default", Attribute("username", "alice"), Attribute("password", "")));
            var cancelled = await authService.AuthAsync(new AuthRequest { SelectedMethodAndPath = "password@default", Cancel = true });

            Assert.Equal(AuthState.PathFailed, wrong.AuthState);
            Assert.Equal("invalid-credentials", wrong.Message.Message);
            Assert.Equal(AuthState.PathInProgress, empty.AuthState);
            // The errors follow attribute order: the filled username has none, and only the empty
            // password is "required".
            Assert.Equal(new string[] { null, "required" }, empty.ChallengeAttributes.Select(a => a.ValidationError));
            Assert.Equal(AuthState.PathCancelled, cancelled.AuthState);
        }

        [Fact]
        public async Task Fido2KeyIsRegisteredThenSignsIn()
        {
            await using var server = await TestServer.StartAsync();
            var authService = CreateAuthService(server);

            // Giving the username up front skips the prompt, and an account with no key yet on
            // this fresh server gets a registration challenge.
            var registration = await authService.AuthAsync(Request("fido2@default", Attribute("username", "bob")));
            Assert.Equal(AuthService.AttributeRegistrationChallenge, registration.ChallengeAttributes[0].Name);
            // Verifying the registration stores the public key and immediately issues a login
            // challenge in the same path.
            var login = await AnswerFidoAsync(authService, registration);
            Assert.Equal(AuthService.AttributeAuthChallenge, login.ChallengeAttributes[0].Name);
            var complete = await AnswerFidoAsync(authService, login);
            Assert.Equal(AuthState.PathComplete, complete.AuthState);
            // A completed response carries no challenge, so there is nothing to answer and false
            // is reported.
            Assert.False(await authService.HandleFidoCommands(complete));
            Assert.Equal(new[] { "fido2@default" }, (await authService.GetUserAsync()).AuthenticatedWith);

            // Now that a key is stored, the server skips registration and asks for a login
            // signature directly.
            var again = await authService.AuthAsync(Request("fido2@default", Attribute("username", "bob")));
            Assert.Equal(AuthService.AttributeAuthChallenge, again.ChallengeAttributes[0].Name);
            Assert.Equal(AuthState.PathComplete, (await AnswerFidoAsync(authService, again)).AuthState);

            // A second service has its own HttpClient and its own Fido2Authenticator with a fresh
            // key, so its signature cannot verify against the key registered above.
            var otherKey = CreateAuthService(server);
            var unknownKey = await otherKey.AuthAsync(Request("fido2@default", Attribute("username", "bob")));
            var failed = await AnswerFidoAsync(otherKey, unknownKey);
            Assert.Equal(AuthState.PathFailed, failed.AuthState);
            Assert.Equal("fido2-failed", failed.Message.Message);
        }

        [Fact]
        public async Task WrongMountPathFails()
        {
            await using var server = await TestServer.StartAsync();
            var authService = CreateAuthService(server, "nosuch");

            // The test pins both outcomes of the missing mount: AuthAsync yields null while
            // GetMethodsAsync throws HttpRequestException.
            Assert.Null(await authService.AuthAsync(Request("password@default")));
            await Assert.ThrowsAsync<HttpRequestException>(() => authService.GetMethodsAsync());
        }
    }
}
