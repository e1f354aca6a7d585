/*
 * Names an authentication method by an Id and a Path; the string constructor requires an '@' and
 * splits on it.
 */
using System;
using Common;

namespace Zalrorel.Client.LoginClient.Authentication
{
    public class AuthMethod
    {
        public AuthMethod() { }

        public AuthMethod(string methodAndPath)
        {
            DesignByContract.Requires<ArgumentException>(
                !string.IsNullOrEmpty(methodAndPath) &&
                methodAndPath.Contains('@'));

            // Example: "x@y" gives Id "x" and Path "y"; with "a@b@c" only the first two pieces are
            // kept, so Path is "b".
            Id = methodAndPath.Split('@')[0];
            Path = methodAndPath.Split('@')[1];
        }

        public string Id { get; set; }
        public string Path { get; set; }
    }
}
