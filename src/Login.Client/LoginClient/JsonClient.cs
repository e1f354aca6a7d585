/*
 * Adapts a given HttpClient to IJsonClient by forwarding each call to the HttpClientExtensions
 * helpers, so a failed POST returns default and a failed GET throws.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Common;

namespace Zalrorel.Client.LoginClient
{
    public class JsonClient : IJsonClient
    {
        private readonly HttpClient _httpClient;

        public JsonClient(HttpClient httpClient)
        {
            // The HttpClient is only held here; nothing in this class disposes of it.
            DesignByContract.Requires<ArgumentNullException>(httpClient != null);

            _httpClient = httpClient;
        }

        public Task<TResponse> JsonPost<TRequest, TResponse>(TRequest request, Uri requestUri)
        {
            return HttpClientExtensions.JsonPost<TRequest, TResponse>(_httpClient, request, requestUri);
        }

        public Task<TResponse> JsonGet<TResponse>(Uri requestUri)
        {
            return HttpClientExtensions.JsonGet<TResponse>(_httpClient, requestUri);
        }
    }
}
