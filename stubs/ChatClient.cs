/*
 * Stand-in for the chat client library and its chat server (DraviBex.ChatClient): no chat server
 * can be had here, so the channel is kept in this process: connecting succeeds at once, and a sent
 * message comes back to every client on the same channel, the sender included.
 */
using System;
using System.Collections.Generic;

namespace DraviBex.ChatClient
{
    public class ChatClientLidgren
    {
        public enum STATE { Disconnected, ConnectToMasterpeerSent }
    }

    public class ChatClientUnity
    {
        private static readonly List<ChatClientUnity> Connected = new List<ChatClientUnity>();
        private string _name;
        private string _channel;

        public bool Inited = true;
        public ChatClientLidgren.STATE State { get; private set; }

        public event Action OnInit = delegate { };
        public event Action OnConnected = delegate { };
        public event Action OnDisconnected = delegate { };
        public event Action<string, string> OnReceiveMessage = delegate { };

        public void Init(string playerName, string ip, int port)
        {
            _name = playerName;
        }

        public void Connect(string channel, string playerId)
        {
            _channel = channel;
            State = ChatClientLidgren.STATE.ConnectToMasterpeerSent;
            Connected.Add(this);
            OnConnected();
        }

        public void Disconnect()
        {
            Connected.Remove(this);
            State = ChatClientLidgren.STATE.Disconnected;
            OnDisconnected();
        }

        public void SendChatMessage(string text, Action<string> onResult)
        {
            foreach (var client in Connected.ToArray())
                if (client._channel == _channel)
                    client.OnReceiveMessage(_name, text);
            onResult("ok");
        }
    }
}
