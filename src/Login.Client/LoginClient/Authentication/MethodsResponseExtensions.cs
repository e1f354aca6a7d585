/*
 * Chooses the method to run: a sole offered method whatever was requested, otherwise the first
 * whose Id matches, otherwise null, and also null when the list is null.
 */
using System.Linq;

namespace Zalrorel.Client.LoginClient.Authentication
{
    public static class MethodsResponseExtensions
    {
        public static AuthMethod GetSingleAvailableOrExplicitlyRequestedMethod(this MethodsResponse response, string requestedMethod)
        {
            return response.ChallengeMethods?.Length == 1 ?
                response.ChallengeMethods.First() :
                response.ChallengeMethods?.FirstOrDefault(m => m.Id == requestedMethod);
        }
    }
}
