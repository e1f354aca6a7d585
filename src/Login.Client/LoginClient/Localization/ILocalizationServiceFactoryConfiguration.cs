/*
 * Gives the localization factory its base URI and its JSON client factory.
 */
using System;

namespace Zalrorel.Client.LoginClient.Localization
{
    public interface ILocalizationServiceFactoryConfiguration
    {
        Uri BaseUri { get; }
        IJsonClientFactory JsonClientFactory { get; }
    }
}
