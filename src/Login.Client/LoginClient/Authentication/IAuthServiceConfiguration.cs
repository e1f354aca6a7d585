/*
 * Gives AuthService the base URI its endpoint paths are appended to, a JSON client factory, and a
 * handler that turns FIDO2 challenges into answer strings.
 */
using System;
using System.Threading.Tasks;

namespace Zalrorel.Client.LoginClient.Authentication
{
    public interface IAuthServiceConfiguration
    {
        Uri BaseUri { get; }
        IJsonClientFactory JsonClientFactory { get; }
        IFido2AuthenticationHandler Fido2AuthenticationHandler { get; }
    }

    public interface IFido2AuthenticationHandler
    {
        Task<string> ProcessFidoLogin(string fidoLoginChallenge);
        Task<string> ProcessFidoAttestation(string fidoAttestationChallenge);
    }
}
