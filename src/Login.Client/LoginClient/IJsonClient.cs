/*
 * Abstracts typed JSON GET and POST calls against a URI; JsonClient implements it over HttpClient.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zalrorel.Client.LoginClient
{
    public interface IJsonClient
    {
        Task<TResponse> JsonPost<TRequest, TResponse>(TRequest request, Uri requestUri);

        Task<TResponse> JsonGet<TResponse>(Uri requestUri);
    }
}
