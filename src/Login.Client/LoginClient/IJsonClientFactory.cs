/*
 * Creates a JSON client; the services shown ask for a new one on each request.
 */
namespace Zalrorel.Client.LoginClient
{
    public interface IJsonClientFactory
    {
        IJsonClient CreateClient();
    }
}
