/*
 * Name-change form that checks the entered name and shows the result on a status line. The checks
 * run in order: empty, shorter than 5, longer than 12, and filtered word. The first one that fails
 * writes its message and stops; a name that passes them all becomes the player's name.
 */
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using UnityDI;
using DesertWars;

using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class ChangeNameScreen : MonoBehaviour
    {

        [Dependency]
        private Gui _gui;

        [SerializeField]
        private InputField _inputField;

        [SerializeField]
        private Text _statusLine;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void TrySetNewName()
        {
            if (string.IsNullOrEmpty(_inputField.text))
            {
                _statusLine.text = "Error: empty name";
                return;
            }

            // Length counts UTF-16 characters. For example, "Bob" has length 3 and is rejected
            // here, and a 5-character name passes this check.
            if (_inputField.text.Length < 5)
            {
                _statusLine.text = "Name is too short, 5 symbols at least";
                return;
            }

            if (_inputField.text.Length > 12)
            {
                _statusLine.text = "Your name is too long. You can use only 12 symbols";
                return;
            }

            if (BadWordsFilter.IsBadWord(_inputField.text))
            {
                _statusLine.text = "You can't use this name. Pick another one.";
                return;
            }

            SharedLogicCommand.PlayerIdentity.SetPlayerName(_inputField.text);
        }

        public void Close()
        {
            _gui.Close(gameObject);
        }
    }

}
