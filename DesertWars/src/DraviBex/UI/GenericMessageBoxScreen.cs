using System;
using DraviBex.Localization;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.UI
{
    /// <summary>What a message box says and does.</summary>
    public class GenericMessageBoxDef
    {
        public string Caption;
        public string Description;
        public string ButtonALabel;
        public Action ButtonAAction;
        public bool AutoHide;
    }

    /// <summary>
    /// The shared message box: Show fills the screen of the Gui with the def and shows it as a
    /// dialog; its button closes the box and runs the def's action.
    /// </summary>
    public class GenericMessageBoxScreen : MonoBehaviour
    {
        [SerializeField] private Text _caption;
        [SerializeField] private Text _description;
        [SerializeField] private Text _buttonALabel;

        private GenericMessageBoxDef _def;

        public GenericMessageBoxDef Def => _def;

        public static void Show(GenericMessageBoxDef def)
        {
            var screen = ContainerHolder.Container.Resolve<Gui>().Show<GenericMessageBoxScreen>();
            screen._def = def;
            screen._caption.text = def.Caption;
            screen._description.text = def.Description;
            screen._buttonALabel.text = def.ButtonALabel;
        }

        public void OnButtonAClick()
        {
            // Closed first, so that an action may show the box again with its own message.
            var def = _def;
            ContainerHolder.Container.Resolve<Gui>().Close(gameObject);
            def.ButtonAAction?.Invoke();
        }
    }
}
