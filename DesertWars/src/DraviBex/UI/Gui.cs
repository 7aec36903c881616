using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>The layer a screen is shown in; the numbered ones are popup layers.</summary>
    public enum GuiScreenType
    {
        Background,
        Widget,
        FullScreen,
        Dialog,
        Popup,
        Tutorial,
        TopPopup,
        Tutorial2,
        SendFeedbackScreen,
        BalloonHintContainer,
        WindowHintBalloon
    }

    /// <summary>
    /// Switches the screens of the scene: Show activates a screen on top and, unless told not to,
    /// remembers it so that GoBack returns to the one shown before; Hide and Close deactivate it.
    /// </summary>
    public class Gui : MonoBehaviour
    {
        [SerializeField]
        private MonoBehaviour[] _screens = new MonoBehaviour[0];

        private readonly List<MonoBehaviour> _history = new List<MonoBehaviour>();
        private readonly Dictionary<MonoBehaviour, GuiScreenType> _types = new Dictionary<MonoBehaviour, GuiScreenType>();

        private IEnumerable<MonoBehaviour> Visible => _history.Where(s => s.gameObject.activeSelf);

        /// <summary>The dialog shown last that is still visible.</summary>
        public MonoBehaviour TopDialog => Visible.LastOrDefault(s => _types[s] >= GuiScreenType.Dialog);

        /// <summary>The full screen shown last that is still visible.</summary>
        public MonoBehaviour TopScreen => Visible.LastOrDefault(s => _types[s] < GuiScreenType.Dialog);

        public bool AnyVisibleDialog => TopDialog != null;

        public T Get<T>() where T : MonoBehaviour
        {
            return _screens.OfType<T>().FirstOrDefault();
        }

        public T Show<T>(GuiScreenType type = GuiScreenType.Dialog, bool remember = true) where T : MonoBehaviour
        {
            var screen = Get<T>();
            if (screen == null)
                throw new InvalidOperationException("No " + typeof(T).Name + " screen in the Gui");
            _types[screen] = type;
            _history.Remove(screen);
            if (remember)
                _history.Add(screen);
            screen.transform.SetAsLastSibling();
            screen.gameObject.SetActive(true);
            return screen;
        }

        public void Hide(GameObject screen, bool forget = true)
        {
            if (forget)
                _history.RemoveAll(s => s.gameObject == screen);
            screen.SetActive(false);
        }

        public void Hide<T>(bool forget = true) where T : MonoBehaviour
        {
            var screen = Get<T>();
            if (screen != null)
                Hide(screen.gameObject, forget);
        }

        public void Close(GameObject screen)
        {
            Hide(screen);
        }

        public void Close<T>() where T : MonoBehaviour
        {
            Hide<T>();
        }

        /// <summary>Hides the screen shown last and shows again the one before it.</summary>
        public void GoBack()
        {
            var top = Visible.LastOrDefault();
            if (top == null)
                return;
            Hide(top.gameObject);
            _history.LastOrDefault()?.gameObject.SetActive(true);
        }
    }
}
