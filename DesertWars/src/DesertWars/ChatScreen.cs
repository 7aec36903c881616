/*
 * Chat window that connects the shared chat client to a channel and adds incoming messages to a
 * single text box. Setup waits for the client's own initialization, then subscribes to connection
 * and message events and connects. Connection changes switch the send button and status color, and
 * the client reconnects while the window is active. The text is trimmed at a length cap and
 * scrolled to the newest message.
 */
using DraviBex.ChatClient;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using DesertWars;

using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class ChatScreen : MonoBehaviour
    {
        [Dependency]
        private RequestQueue _requestQueue;

        [Dependency]
        private ChatClientUnity _chat;

        [Dependency]
        private DesertWarsConfig _config;

        [Dependency]
        private PlayerIdentity _playerIdentity;

        [SerializeField] private Image _connectionStatusImage;
        [SerializeField] private Button _sendMessageButton;
        [SerializeField] private InputField _inputField;
        [SerializeField] private Text _messagesText;
        [SerializeField] private ScrollRect _scroll;

        /// <summary>
        /// Set only after the client has been initialized and connected once. Until then, OnEnable
        /// does not try to connect.
        /// </summary>
        private bool _firstTimeInited;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            InitChatClient();

            _sendMessageButton.onClick.AddListener(SendMessage);
        }

        void OnEnable()
        {
            // This state is treated as connected, here and in OnChangeConnection. In any other
            // state, reopening the window starts a new connection.
            if (_firstTimeInited && _chat.State != ChatClientLidgren.STATE.ConnectToMasterpeerSent)
            {
                Connect();
            }
        }

        /// <summary>
        /// Limit on the number of characters in the message text box, checked in OnReceiveMessage.
        /// </summary>
        int _maxLength = 32767;

        void SendMessage()
        {
            if (!string.IsNullOrEmpty(_inputField.text))
            {
                _chat.SendChatMessage(_inputField.text, (s) => { Debug.Log("Res for send is " + s); });
                _inputField.text = string.Empty;

            }
        }

        private void LateInit()
        {
            // Unsubscribed first, so this runs only once per wait for initialization.
            _chat.OnInit -= LateInit;

            InitChatClient();
        }


        private void InitChatClient()
        {
            // If the client is not ready yet, setup is postponed until its OnInit event, which
            // calls LateInit and then this method again.
            if (!_chat.Inited)
            {
                _chat.OnInit += LateInit;
                return;
            }

            _chat.Init(_playerIdentity.PlayerName, _config.ChatIp, _config.ChatPort);
            _chat.OnConnected += OnChangeConnection;
            _chat.OnDisconnected += OnChangeConnection;
            _chat.OnReceiveMessage += OnReceiveMessage;

            Connect();

            _firstTimeInited = true;
        }

        private void OnChangeConnection()
        {
            if (_chat.State == ChatClientLidgren.STATE.ConnectToMasterpeerSent)
            {
                _sendMessageButton.enabled = true;
                _connectionStatusImage.color = Color.green;
            }
            else
            {
                // Reconnects only while the window itself is active. A window that is closed
                // reconnects through OnEnable when it opens again.
                if (gameObject.activeSelf)
                {
                    Connect();
                }

                _sendMessageButton.enabled = false;
                _connectionStatusImage.color = Color.red;
            }
        }

        private void Connect()
        {
            _chat.Connect(_config.ChatChannelName, _requestQueue.PlayerId);
        }

        static string[] _randomColors = new string[] { "blue", "brown", "cyan", "lime", "orange", "teal", "yellow" };

        void OnReceiveMessage(string from, string msg)
        {

            // Each entry starts with a space and a line break, followed by "sender: text".
            string entry = string.Format(" {0} {1}: {2}", System.Environment.NewLine, from, msg);

            long textLength = entry.Length + _messagesText.text.Length;

            string newTextBox = _messagesText.text + entry;

            // Drops as many characters from the start as the new entry is long, which may cut an
            // older line in the middle. For example, 32760 existing characters plus a 20-character
            // entry reach the cap, so the first 20 are removed.
            if (textLength >= _maxLength)
            {
                newTextBox = newTextBox.Substring(entry.Length);
            }

            _messagesText.text = newTextBox;

            // The view skips auto-scrolling while the screen is being touched, so a player reading
            // older messages is not moved. The short delay lets the text layout update first.
            if (Input.touchCount == 0)
            {
                // Invoke looks up the method by this name, so renaming MoveScrollDown stops the
                // auto-scroll.
                Invoke("MoveScrollDown", 0.1f);
            }
        }

        void MoveScrollDown()
        {
            _scroll.verticalNormalizedPosition = 0f;
        }

        void OnDestroy()
        {
            _chat.OnInit -= LateInit;
            _chat.OnConnected -= OnChangeConnection;
            _chat.OnDisconnected -= OnChangeConnection;
            _chat.OnReceiveMessage -= OnReceiveMessage;

            // Destroying the window also ends the chat connection.
            _chat.Disconnect();
        }
    }

}
