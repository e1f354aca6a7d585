/*
 * Starts the stub LoginServer on a loopback port the system chooses (port 0), with logging reduced
 * to warnings, and builds a ClientConfiguration aimed at it. Configure reads the address from
 * server.Urls, which holds the bound port once StartAsync has run.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Zalrorel.Client.LoginExample;
using Zalrorel.Client.Stubs;

namespace Zalrorel.Client.LoginClient.Tests
{
    internal static class TestServer
    {
        public static async Task<WebApplication> StartAsync()
        {
            var server = LoginServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            await server.StartAsync();
            return server;
        }

        public static ClientConfiguration Configure(WebApplication server, string baseUri)
        {
            // Every call makes a new HttpClient and a new FIDO2 key, so two configurations share
            // neither cookies nor credentials.
            return new ClientConfiguration
            {
                BaseUri = new Uri(baseUri, UriKind.RelativeOrAbsolute),
                JsonClientFactory = new JsonClientFactory(new HttpClient { BaseAddress = new Uri(server.Urls.First()) }),
                Fido2AuthenticationHandler = new Fido2Authenticator(),
            };
        }
    }
}
