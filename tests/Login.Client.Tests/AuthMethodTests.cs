/*
 * Unit tests of method parsing and selection that need no server. A method string splits at '@'
 * into Id and Path, and a string without '@' throws ArgumentException. Selection returns the
 * requested method when several are offered, and null when none matches.
 */
using System;
using Xunit;
using Zalrorel.Client.LoginClient.Authentication;

namespace Zalrorel.Client.LoginClient.Tests
{
    public class AuthMethodTests
    {
        [Fact]
        public void MethodAndPathAreSplitAtTheAtSign()
        {
            var method = new AuthMethod("password@default");

            Assert.Equal("password", method.Id);
            Assert.Equal("default", method.Path);
            Assert.Throws<ArgumentException>(() => new AuthMethod("password"));
        }

        [Fact]
        public void TheSingleMethodOrTheRequestedOneIsPicked()
        {
            var single = new MethodsResponse { ChallengeMethods = new[] { new AuthMethod("password@default") } };
            var several = new MethodsResponse { ChallengeMethods = new[] { new AuthMethod("password@default"), new AuthMethod("fido2@default") } };

            // With only one method offered, asking for "fido2" still returns "password"; the
            // requested name matters only when several are offered.
            Assert.Equal("password", single.GetSingleAvailableOrExplicitlyRequestedMethod("fido2").Id);
            Assert.Equal("fido2", several.GetSingleAvailableOrExplicitlyRequestedMethod("fido2").Id);
            Assert.Null(several.GetSingleAvailableOrExplicitlyRequestedMethod("sms"));
        }
    }
}
