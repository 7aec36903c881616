using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.Localization
{
    /// <summary>Shows the text of its Key, in the current language, on the Text beside it.</summary>
    public class LocalizeText : MonoBehaviour
    {
        private string _key;

        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                GetComponent<Text>().text = ContainerHolder.Container.Resolve<LocalizationData>().Get(value);
            }
        }
    }
}
