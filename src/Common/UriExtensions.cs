/*
 * Joins segments onto a URI with single slashes and keeps its relative or absolute kind; for
 * example, "api/" with "/forms/" gives "api/forms".
 */
using System;
using System.Linq;

namespace Common
{
    public static class UriExtensions
    {
        public static Uri AppendPaths(this Uri uri, params string[] paths)
        {
            var segments = paths.Select(p => p.Trim('/')).Prepend(uri.OriginalString.TrimEnd('/'));
            return new Uri(string.Join("/", segments), uri.IsAbsoluteUri ? UriKind.Absolute : UriKind.Relative);
        }
    }
}
