/*
 * Wraps HttpClient JSON calls. The POST helper returns default for a non-success status and reads
 * the body case-insensitively. The GET helper relies on GetFromJsonAsync, which throws on a
 * non-success status.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Zalrorel.Client.LoginClient
{
    public static class HttpClientExtensions
    {
        public static async Task<TResponse> JsonPost<TRequest, TResponse>(this HttpClient httpClient, TRequest request, Uri requestUri)
        {
            // A default token can never be cancelled, so each request runs until the HttpClient's
            // own timeout.
            var cancellationToken = new CancellationToken();
            var response = await httpClient.PostAsJsonAsync(requestUri, request, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                return default(TResponse);
            }
            // Case-insensitive matching lets camelCase JSON fill the PascalCase properties.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, };
            return await JsonSerializer.DeserializeAsync<TResponse>(response.Content.ReadAsStream(), options, cancellationToken);
        }

        public static async Task<TResponse> JsonGet<TResponse>(this HttpClient httpClient, Uri requestUri)
        {
            var cancellationToken = new CancellationToken();
            return await httpClient.GetFromJsonAsync<TResponse>(requestUri, cancellationToken);
        }
    }
}
