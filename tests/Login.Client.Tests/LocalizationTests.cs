/*
 * Checks that the localization services follow the locale stored under
 * "logon-service-current-locale". Storage uses the in-memory BrowserJSRuntime, and the texts come
 * from the stub server. Each GetLocalizationService call after the key changes gives a service in
 * the new locale. The test pins the fallbacks: an unknown key comes back as itself, an unknown
 * method as its Id, and a missing button as null.
 */
using System.Linq;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Xunit;
using Zalrorel.Client.LoginClient.Authentication;
using Zalrorel.Client.LoginClient.Localization;
using Zalrorel.Client.Stubs;

namespace Zalrorel.Client.LoginClient.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public async Task TextsFollowTheStoredLocale()
        {
            await using var server = await TestServer.StartAsync();
            var localStorage = new ServiceCollection()
                .AddSingleton<IJSRuntime, BrowserJSRuntime>()
                .AddBlazoredLocalStorage()
                .BuildServiceProvider()
                .GetRequiredService<ILocalStorageService>();
            // The base URI here is absolute and ends in a slash, unlike the relative "api" used
            // elsewhere, so this form is exercised as well.
            var factory = new LocalizationServiceFactory(TestServer.Configure(server, $"{server.Urls.First()}/api/"), localStorage);
            var password = new AuthMethod("password@default");
            var fido2 = new AuthMethod("fido2@default");

            // With nothing stored yet, the locale reads "default", which still has texts such as
            // "Password".
            var byDefault = await factory.GetLocalizationService();
            Assert.Equal("default", byDefault.GetCurrentLocale());
            Assert.Equal("Password", byDefault.GetMethodName(password));

            await localStorage.SetItemAsStringAsync("logon-service-current-locale", "fr");
            var french = await factory.GetLocalizationService();
            Assert.Equal("Bienvenue, veuillez vous connecter", french.GetString("welcome"));
            Assert.Equal("Mot de passe", french.GetMethodName(password));
            Assert.Equal("Identifiant", french.GetAttributeName(password, new AuthAttribute { Name = "username" }));
            Assert.Equal("Se connecter", french.GetMethodSubmitButton(password));
            Assert.Equal("Identifiant ou mot de passe incorrect", french.GetLocalizedAuthMethodMessage(password, "invalid-credentials"));
            // The same message key gives a different text for each method, so messages are looked
            // up per method.
            Assert.Equal("Identifiants invalides", french.GetLocalizedAuthMethodMessage(fido2, "invalid-credentials"));

            Assert.Equal("nosuch", french.GetString("nosuch"));
            Assert.Equal("sms", french.GetMethodName(new AuthMethod("sms@default")));
            Assert.Null(french.GetMethodBackButton(fido2));

            // A locale with no texts does not fall back to the default locale: names revert to
            // keys and Ids ("password", not "Password"), and button texts become null.
            await localStorage.SetItemAsStringAsync("logon-service-current-locale", "de");
            var untranslated = await factory.GetLocalizationService();
            Assert.Equal("welcome", untranslated.GetString("welcome"));
            Assert.Equal("password", untranslated.GetMethodName(password));
            Assert.Null(untranslated.GetMethodSubmitButton(password));
        }
    }
}
