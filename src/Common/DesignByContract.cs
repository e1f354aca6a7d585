/*
 * Throws a new TException, built with its parameterless constructor, when the condition is false.
 */
using System;

namespace Common
{
    public static class DesignByContract
    {
        public static void Requires<TException>(bool condition) where TException : Exception, new()
        {
            if (!condition)
                throw new TException();
        }
    }
}
