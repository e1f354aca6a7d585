/*
 * An empty type with no members that carries no data.
 */
namespace Zalrorel.Client.LoginClient.Authentication
{
    public class MethodsRequest
    {
    }
}
