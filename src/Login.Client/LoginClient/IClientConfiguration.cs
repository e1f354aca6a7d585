/*
 * Exposes the client's settings for reaching the API and the push hub, for polling during
 * authentication, for tenant and startup choices, and for version reporting.
 */
using System;
using System.Threading.Tasks;

namespace Zalrorel.Client.LoginClient
{
    public interface IClientConfiguration
    {
        Uri ApiRelativeMountPath { get; }
        int AuthPollIntervalMilliseconds { get; }
        Uri PushMessageHubUri { get; }
        string Tenant { get; }
        bool TenantFound { get; }
        string Method { get; }
        string StartupParams { get; }

        string Version { get; }
        string ApiVersion { get; }
        Task<string> GetApiVersion();
    }
}
