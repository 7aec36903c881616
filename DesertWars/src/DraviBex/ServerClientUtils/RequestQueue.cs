using System;
using System.Collections.Generic;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// The requests for the game server, in the order they are sent, with the handler of each
    /// answer. The game server is not part of this program, so they stay queued here.
    /// </summary>
    public class RequestQueue
    {
        public string PlayerId { get; set; }

        public readonly Queue<(string Name, S.Request Request, Action<object, object> OnResponse)> Pending =
            new Queue<(string, S.Request, Action<object, object>)>();

        public void SendRequest(string name, S.Request request, Action<object, object> onResponse)
        {
            Pending.Enqueue((name, request, onResponse));
        }
    }
}
