// Stand-in for the browser's JavaScript runtime: the local storage that Blazored.LocalStorage calls, kept in memory.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace Zalrorel.Client.Stubs
{
    public class BrowserJSRuntime : IJSRuntime
    {
        private readonly Dictionary<string, string> _localStorage = new Dictionary<string, string>();

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args)
        {
            switch (identifier)
            {
                case "localStorage.getItem":
                    return new ValueTask<TValue>((TValue)(object)_localStorage.GetValueOrDefault((string)args[0]));
                case "localStorage.setItem":
                    _localStorage[(string)args[0]] = (string)args[1];
                    return new ValueTask<TValue>(default(TValue));
                default:
                    // Other identifiers throw here, whereas a browser runtime calls any JavaScript
                    // function named; cancellation tokens are also ignored.
                    throw new NotSupportedException(identifier);
            }
        }

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args)
        {
            return InvokeAsync<TValue>(identifier, args);
        }
    }
}
