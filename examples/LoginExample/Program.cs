/*
 * Runs one login from the command line against the server at args[0]. It picks the method named in
 * args[1] and prints texts in the locale args[2]. Each round fills the challenge attributes from
 * the name=value arguments, lets AuthService answer any FIDO challenge, and posts the attributes
 * back until the path is no longer in progress. On completion it prints the user and logs out. It
 * returns 1 only when the method is not offered or the server flags an attribute, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Zalrorel.Client.LoginClient;
using Zalrorel.Client.LoginClient.Authentication;
using Zalrorel.Client.LoginClient.Localization;
using Zalrorel.Client.Stubs;

namespace Zalrorel.Client.LoginExample
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // Arguments after the third are pairs split at the first '=', so "password=a=b" sets
            // password to "a=b". Each pair needs an '=' and no name may repeat, or this line
            // throws.
            var values = args.Skip(3).Select(a => a.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
            using var httpClient = new HttpClient { BaseAddress = new Uri(args[0]) };
            var configuration = new ClientConfiguration
            {
                JsonClientFactory = new JsonClientFactory(httpClient),
                Fido2AuthenticationHandler = new Fido2Authenticator(),
            };
            // This service provider exists only to obtain Blazored's ILocalStorageService on top
            // of the in-memory BrowserJSRuntime.
            var localStorage = new ServiceCollection()
                .AddSingleton<IJSRuntime, BrowserJSRuntime>()
                .AddBlazoredLocalStorage()
                .BuildServiceProvider()
                .GetRequiredService<ILocalStorageService>();
            // The locale has to be stored before the factory is asked for a service;
            // LocalizationTests show that the texts follow this key.
            await localStorage.SetItemAsStringAsync("logon-service-current-locale", args[2]);
            var localization = await new LocalizationServiceFactory(configuration, localStorage).GetLocalizationService();
            using var loggerFactory = LoggerFactory.Create(builder => builder.AddConsole());
            var authService = new AuthService(loggerFactory.CreateLogger<AuthService>(), configuration);

            var methods = await authService.GetMethodsAsync();
            var method = methods.GetSingleAvailableOrExplicitlyRequestedMethod(args[1]);
            if (method == null)
            {
                Console.WriteLine($"The method {args[1]} is not offered.");
                return 1;
            }

            Console.WriteLine(localization.GetString("welcome"));
            Console.WriteLine($"{localization.GetMethodName(method)}: {localization.GetMethodTitle(method)} [{localization.GetMethodSubmitButton(method)}]");

            var response = await authService.AuthAsync(new AuthRequest { SelectedMethodAndPath = $"{method.Id}@{method.Path}" });
            while (response.AuthState == AuthState.PathInProgress)
            {
                foreach (var attribute in response.ChallengeAttributes)
                {
                    if (attribute.ValidationError != null)
                    {
                        Console.WriteLine($"{localization.GetAttributeName(method, attribute)}: {localization.GetLocalizedAuthMethodMessage(method, attribute.ValidationError)}");
                        return 1;
                    }

                    // An attribute with no matching argument keeps the value the server sent,
                    // which is how a FIDO challenge value reaches the next request.
                    attribute.Value = values.GetValueOrDefault(attribute.Name, attribute.Value);
                    Console.WriteLine(localization.GetAttributeName(method, attribute));
                }

                await authService.HandleFidoCommands(response);
                response = await authService.AuthAsync(new AuthRequest
                {
                    SelectedMethodAndPath = response.SelectedMethodAndPath,
                    ChallengeAttributes = response.ChallengeAttributes,
                });
            }

            Console.WriteLine($"{response.AuthState} {localization.GetLocalizedAuthMethodMessage(method, response.Message)}");
            if (response.AuthState == AuthState.PathComplete)
            {
                var user = await authService.GetUserAsync();
                Console.WriteLine($"{user.DisplayName} ({string.Join(", ", user.AuthenticatedWith)})");
                Console.WriteLine((await authService.LogoutAsync()).AuthState);
            }

            return 0;
        }
    }
}
