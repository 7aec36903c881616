using UnityEngine;

namespace DesertWars
{
    /// <summary>A page of a TabPanel; UpdatePage refreshes it when it is shown.</summary>
    public class TabPage : MonoBehaviour
    {
        protected virtual void UpdatePage()
        {
        }

        internal void Open()
        {
            gameObject.SetActive(true);
            UpdatePage();
        }
    }

    /// <summary>Shows one of its pages at a time.</summary>
    public class TabPanel : MonoBehaviour
    {
        [SerializeField]
        protected TabPage[] tabs;

        public TabPage CurrentTab { get; private set; }

        public void ShowTab(int index)
        {
            ShowTab(tabs[index]);
        }

        public void ShowTab(TabPage tab)
        {
            foreach (var page in tabs)
                if (page != tab)
                    page.gameObject.SetActive(false);
            CurrentTab = tab;
            tab.Open();
        }
    }
}
