/*
 * Calls the login server's form endpoints as JSON and answers FIDO2 challenges that arrive inside
 * an auth response. Each request method creates a fresh client from the configuration's factory
 * and appends its own path to the configured base URI. The auth call posts an AuthRequest and
 * returns the server's AuthResponse. HandleFidoCommands works on an AuthResponse that is still in
 * progress: it finds a matching challenge and answer attribute, passes the challenge to the
 * configured handler, and writes the result into the answer attribute in place. Because
 * AuthResponse derives from AuthRequest, that same object can then be posted back through
 * AuthAsync.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Common;
using Microsoft.Extensions.Logging;

namespace Zalrorel.Client.LoginClient.Authentication
{
    public class AuthService : IAuthService
    {
        /// <summary>
        /// These are the attribute names the server uses for a FIDO2 challenge and for the slot
        /// that takes its answer; HandleFidoCommands matches each one by exact name.
        /// </summary>
        public static string AttributeAuthChallenge = "attr-fido2-auth-challenge";
        public static string AttributeAuthResponse = "attr-fido2-auth-response";

        public static string AttributeRegistrationChallenge = "attr-fido2-registration-challenge";
        public static string AttributeRegistrationResponse = "attr-fido2-registration-response";

        private readonly ILogger<AuthService> _logger;
        private readonly IAuthServiceConfiguration _configuration;

        public AuthService(ILogger<AuthService> logger, IAuthServiceConfiguration configuration)
        {
            DesignByContract.Requires<ArgumentNullException>(logger != null);
            DesignByContract.Requires<ArgumentNullException>(configuration != null);

            _logger = logger;
            _configuration = configuration;
        }

        /// <summary>
        /// The service keeps no per-call state, so each call builds its own client and URI, here
        /// base/forms/methods.
        /// </summary>
        public async Task<MethodsResponse> GetMethodsAsync()
        {
            var jsonClient = _configuration.JsonClientFactory.CreateClient();
            var relativeUri = _configuration.BaseUri.AppendPaths("forms", "methods");
            return await jsonClient.JsonGet<MethodsResponse>(relativeUri);
        }

        /// <summary>
        /// Sends the caller's current request to base/forms/auth and returns the next step the
        /// server reports.
        /// </summary>
        public async Task<AuthResponse> AuthAsync(AuthRequest request)
        {
            DesignByContract.Requires<ArgumentNullException>(request != null);

            var jsonClient = _configuration.JsonClientFactory.CreateClient();
            var relativeUri = _configuration.BaseUri.AppendPaths("forms", "auth");
            return await jsonClient.JsonPost<AuthRequest, AuthResponse>(request, relativeUri);
        }

        /// <summary>
        /// Reads the signed-in user from base/whoami.
        /// </summary>
        public async Task<User> GetUserAsync()
        {
            var jsonClient = _configuration.JsonClientFactory.CreateClient();
            var whoamiUri = _configuration.BaseUri.AppendPaths("whoami");
            return await jsonClient.JsonGet<User>(whoamiUri);
        }

        /// <summary>
        /// Logout is a GET to base/forms/logout; its reply carries only the resulting AuthState.
        /// </summary>
        public async Task<LogoutResponse> LogoutAsync()
        {
            var jsonClient = _configuration.JsonClientFactory.CreateClient();
            var relativeUri = _configuration.BaseUri.AppendPaths("forms", "logout");
            return await jsonClient.JsonGet<LogoutResponse>(relativeUri);
        }

        /// <summary>
        /// Returns true only when it has written a FIDO2 answer into the response; false means no
        /// attribute was changed.
        /// </summary>
        public async Task<bool> HandleFidoCommands(AuthResponse response)
        {
            DesignByContract.Requires<ArgumentNullException>(response != null);

            // A JSON null in the reply replaces the empty array that AuthRequest starts with, so
            // this check is still needed.
            if (response.ChallengeAttributes == null)
                return false;

            // FIDO2 steps are handled only while a path is in progress; responses in any other
            // state are left untouched.
            if (response.AuthState != AuthState.PathInProgress)
                return false;

            // Authentication?
            var attrFidoAuthChallenge = response.ChallengeAttributes.FirstOrDefault(a => a.Name == AttributeAuthChallenge);
            var attrFidoAuthResponse = response.ChallengeAttributes.FirstOrDefault(a => a.Name == AttributeAuthResponse);
            // Both the challenge and its answer slot must be present; a challenge without its slot
            // falls through to the registration check.
            if (attrFidoAuthChallenge != null && attrFidoAuthResponse != null)
            {
                string fidoChallenge = attrFidoAuthChallenge.Value;
                // If the handler throws, the exception propagates before any attribute is changed.
                string fidoResult = await _configuration.Fido2AuthenticationHandler.ProcessFidoLogin(fidoChallenge);

                _logger.LogInformation($"FIDO2 Authentication: {fidoChallenge}");
                // This writes to the attribute object held in the response's array, so the caller
                // sees the answer in the response it passed in.
                attrFidoAuthResponse.Value = fidoResult;
                return true;
            }

            // Registration?
            var attrFidoRegChallenge = response.ChallengeAttributes.FirstOrDefault(a => a.Name == AttributeRegistrationChallenge);
            var attrFidoRegResponse = response.ChallengeAttributes.FirstOrDefault(a => a.Name == AttributeRegistrationResponse);
            // Registration is checked only when no complete authentication pair was found, so a
            // response carrying both pairs is answered as an authentication.
            if (attrFidoRegChallenge != null && attrFidoRegResponse != null)
            {
                string fidoChallenge = attrFidoRegChallenge.Value;
                string fidoResult = await _configuration.Fido2AuthenticationHandler.ProcessFidoAttestation(fidoChallenge);

                _logger.LogInformation($"FIDO2 Registration: {fidoChallenge}");
                attrFidoRegResponse.Value = fidoResult;
                return true;
            }

            return false;
        }
    }
}
