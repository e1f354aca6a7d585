/*
 * Names the states of an authentication or logout; the numbers are explicit and skip values, so
 * each name keeps a fixed integer.
 */
namespace Zalrorel.Client.LoginClient.Authentication
{
    public enum AuthState
    {
        Idle = 0,
        PathInProgress = 1,
        PathPartialComplete = 2,
        PathComplete = 3,
        PathCompletePendingFederation = 4,
        PathCancelled = 7,
        PathFailed = 9,
        LogoutCompleted = 10,
        LogoutFailed = 19,
        Restart = 20,
    }
}
