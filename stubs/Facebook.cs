/*
 * Stand-in for the Facebook SDK (Facebook.Unity): no sign-in service is reached here, so every
 * Graph API call answers with an error.
 */
using System;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST, DELETE }

    public interface IGraphResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public static class FB
    {
        private class Unavailable : IGraphResult
        {
            public string Error => "Facebook is not available";
            public bool Cancelled => false;
            public string RawResult => null;
        }

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            callback(new Unavailable());
        }
    }
}
