// Stand-in for a FIDO2 security key: an ECDsa P-256 key made in memory that signs the server's challenges.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Zalrorel.Client.LoginClient.Authentication;

namespace Zalrorel.Client.Stubs
{
    public class Fido2Authenticator : IFido2AuthenticationHandler
    {
        private readonly ECDsa _key = ECDsa.Create(ECCurve.NamedCurves.nistP256);

        public Task<string> ProcessFidoAttestation(string fidoAttestationChallenge)
        {
            var publicKey = Convert.ToBase64String(_key.ExportSubjectPublicKeyInfo());
            // Answers with base64 public key and signature joined by a dot, not a WebAuthn
            // attestation object.
            return Task.FromResult($"{publicKey}.{Sign(fidoAttestationChallenge)}");
        }

        public Task<string> ProcessFidoLogin(string fidoLoginChallenge)
        {
            return Task.FromResult(Sign(fidoLoginChallenge));
        }

        private string Sign(string challenge)
        {
            return Convert.ToBase64String(_key.SignData(Encoding.UTF8.GetBytes(challenge), HashAlgorithmName.SHA256));
        }
    }
}
