// Stand-in for the Zalrorel login server: the routes that Login.Client calls, under the mount path api/,
// with the users of users.json and the texts of i18n.json; sessions, challenges and FIDO2 keys are kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Zalrorel.Client.LoginClient.Authentication;
using Zalrorel.Client.LoginClient.Localization;

namespace Zalrorel.Client.Stubs
{
    public class LoginServer
    {
        private const string PasswordMethod = "password@default";
        private const string Fido2Method = "fido2@default";
        private const string SessionCookie = "login-session";

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        private readonly ConcurrentDictionary<string, User> _sessions = new ConcurrentDictionary<string, User>();
        private readonly ConcurrentDictionary<(string, string), string> _challenges = new ConcurrentDictionary<(string, string), string>();
        private readonly ConcurrentDictionary<string, string> _keys = new ConcurrentDictionary<string, string>();

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.Create(args);
            var server = new LoginServer();
            var localization = JsonSerializer.Deserialize<LocalizationData>(ReadData("i18n.json"), JsonOptions);

            app.MapGet("/api/forms/methods", () => new MethodsResponse
            {
                ChallengeMethods = new[] { new AuthMethod(PasswordMethod), new AuthMethod(Fido2Method) },
            });
            app.MapPost("/api/forms/auth", server.Auth);
            app.MapGet("/api/whoami", server.WhoAmI);
            app.MapGet("/api/forms/logout", server.Logout);
            app.MapGet("/api/localization/i18n", () => localization);
            return app;
        }

        private AuthResponse Auth(AuthRequest request, HttpContext context)
        {
            if (request.Cancel)
                return Reply(request, AuthState.PathCancelled);

            switch (request.SelectedMethodAndPath)
            {
                case PasswordMethod:
                    return Password(request, context);
                case Fido2Method:
                    return Fido2(request, context);
                default:
                    return Reply(request, AuthState.PathFailed, "unknown-method");
            }
        }

        private AuthResponse Password(AuthRequest request, HttpContext context)
        {
            var asked = AskFor(request, "username", "password");
            if (asked != null)
                return asked;

            var account = FindAccount(Value(request, "username"));
            if (account == null || account.Password != Value(request, "password"))
                return Reply(request, AuthState.PathFailed, "invalid-credentials");

            return SignIn(request, context, account.User);
        }

        private AuthResponse Fido2(AuthRequest request, HttpContext context)
        {
            var registrationChallenge = Value(request, AuthService.AttributeRegistrationChallenge);
            if (registrationChallenge != null)
            {
                var answer = Value(request, AuthService.AttributeRegistrationResponse)?.Split('.', 2);
                if (!_challenges.TryRemove((AuthService.AttributeRegistrationChallenge, registrationChallenge), out var registering) ||
                    answer?.Length != 2 || !Verify(answer[0], registrationChallenge, answer[1]))
                    return Reply(request, AuthState.PathFailed, "fido2-failed");

                _keys[registering] = answer[0];
                return Challenge(request, registering, AuthService.AttributeAuthChallenge, AuthService.AttributeAuthResponse);
            }

            var authChallenge = Value(request, AuthService.AttributeAuthChallenge);
            if (authChallenge != null)
            {
                if (!_challenges.TryRemove((AuthService.AttributeAuthChallenge, authChallenge), out var username) ||
                    !Verify(_keys[username], authChallenge, Value(request, AuthService.AttributeAuthResponse)))
                    return Reply(request, AuthState.PathFailed, "fido2-failed");

                return SignIn(request, context, FindAccount(username).User);
            }

            var asked = AskFor(request, "username");
            if (asked != null)
                return asked;

            var name = Value(request, "username");
            if (FindAccount(name) == null)
                return Reply(request, AuthState.PathFailed, "invalid-credentials");

            return _keys.ContainsKey(name) ?
                Challenge(request, name, AuthService.AttributeAuthChallenge, AuthService.AttributeAuthResponse) :
                Challenge(request, name, AuthService.AttributeRegistrationChallenge, AuthService.AttributeRegistrationResponse);
        }

        private IResult WhoAmI(HttpContext context)
        {
            return _sessions.TryGetValue(context.Request.Cookies[SessionCookie] ?? "", out var user) ?
                Results.Ok(user) :
                Results.Unauthorized();
        }

        private LogoutResponse Logout(HttpContext context)
        {
            var ended = _sessions.TryRemove(context.Request.Cookies[SessionCookie] ?? "", out _);
            context.Response.Cookies.Delete(SessionCookie);
            return new LogoutResponse { AuthState = ended ? AuthState.LogoutCompleted : AuthState.LogoutFailed };
        }

        private AuthResponse SignIn(AuthRequest request, HttpContext context, User user)
        {
            var session = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            user.AuthenticatedWith = new[] { request.SelectedMethodAndPath };
            _sessions[session] = user;
            context.Response.Cookies.Append(SessionCookie, session);
            return Reply(request, AuthState.PathComplete);
        }

        private AuthResponse Challenge(AuthRequest request, string username, string challengeName, string responseName)
        {
            var challenge = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            _challenges[(challengeName, challenge)] = username;
            return Reply(request, AuthState.PathInProgress, null,
                new AuthAttribute { Name = challengeName, Value = challenge },
                new AuthAttribute { Name = responseName, Value = "" });
        }

        private static AuthResponse AskFor(AuthRequest request, params string[] names)
        {
            var attributes = names.Select(n => new AuthAttribute { Name = n, Value = Value(request, n) }).ToArray();
            var empty = attributes.Where(a => string.IsNullOrEmpty(a.Value)).ToArray();
            if (empty.Length == 0)
                return null;

            if (request.ChallengeAttributes.Length > 0)
            {
                foreach (var attribute in empty)
                    attribute.ValidationError = "required";
            }

            return Reply(request, AuthState.PathInProgress, null, attributes);
        }

        private static AuthResponse Reply(AuthRequest request, AuthState state, string message = null, params AuthAttribute[] attributes)
        {
            return new AuthResponse
            {
                SelectedMethodAndPath = request.SelectedMethodAndPath,
                AuthState = state,
                Message = message == null ? null : new UserMessage { MessageType = UserMessageType.Error, Message = message },
                ChallengeAttributes = attributes,
            };
        }

        private static string Value(AuthRequest request, string name)
        {
            return request.ChallengeAttributes.FirstOrDefault(a => a.Name == name)?.Value;
        }

        private static bool Verify(string publicKey, string challenge, string signature)
        {
            try
            {
                using var key = ECDsa.Create();
                key.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
                return key.VerifyData(Encoding.UTF8.GetBytes(challenge), Convert.FromBase64String(signature), HashAlgorithmName.SHA256);
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentNullException)
            {
                return false;
            }
        }

        private static Account FindAccount(string username)
        {
            var accounts = JsonSerializer.Deserialize<Dictionary<string, Account>>(ReadData("users.json"), JsonOptions);
            return accounts.GetValueOrDefault(username);
        }

        private static string ReadData(string fileName)
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, fileName));
        }

        private class Account
        {
            public string Password { get; set; }
            public User User { get; set; }
        }
    }
}
