/*
 * Builds a new JsonClient on each CreateClient call, all sharing the HttpClient given at
 * construction; a null HttpClient throws ArgumentNullException.
 */
using System;
using System.Net.Http;
using Common;

namespace Zalrorel.Client.LoginClient
{
    public class JsonClientFactory : IJsonClientFactory
    {
        private readonly HttpClient _httpClient;

        public JsonClientFactory(HttpClient httpClient)
        {
            DesignByContract.Requires<ArgumentNullException>(httpClient != null);

            _httpClient = httpClient;
        }

        public IJsonClient CreateClient()
        {
            return new JsonClient(_httpClient);
        }
    }
}
