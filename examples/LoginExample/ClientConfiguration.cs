/*
 * Holds the settings that AuthService and LocalizationServiceFactory receive: the API base URI
 * (the relative "api" unless replaced), the JSON client factory and the FIDO2 handler.
 */
using System;
using Zalrorel.Client.LoginClient;
using Zalrorel.Client.LoginClient.Authentication;
using Zalrorel.Client.LoginClient.Localization;

namespace Zalrorel.Client.LoginExample
{
    public class ClientConfiguration : IAuthServiceConfiguration, ILocalizationServiceFactoryConfiguration
    {
        public Uri BaseUri { get; set; } = new Uri("api", UriKind.Relative);
        public IJsonClientFactory JsonClientFactory { get; set; }
        public IFido2AuthenticationHandler Fido2AuthenticationHandler { get; set; }
    }
}
