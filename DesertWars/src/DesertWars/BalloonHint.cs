/*
 * Tooltip balloon for reward items. It is shown over the UI element under the pointer and filled
 * with localized text for the item's type. Currency and crate types get fixed texts. Tokens get a
 * car or weapon name with a colored rarity label, built in a reused StringBuilder.
 */
using System.Text;
using DesertWars;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DesertWars
{

    public class BalloonHint : MonoBehaviour
    {

        [Dependency]
        private DefinitionsContainer _definitions;

        [Dependency]
        private LocalizationData _localizationData;

        [Dependency]
        private Rarity _rarity;

        [SerializeField]
        private GameObject _hintObj;

        [SerializeField]
        private TextMeshProUGUI _hintText;

        private RectTransform _hintRect;

        /// <summary>
        /// Read by DoShow to choose the vertical offset. The def overload does not set it, so the
        /// last value stays until HideBalloonHint resets it.
        /// </summary>
        private bool _smallIcon = false;

        private StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Looks up keys of the form "BalloonHint.&lt;PropertyName&gt;".
        /// </summary>
        public string SoftMoneyHint { get { return _localizationData.Get(nameof(BalloonHint) + "." + nameof(SoftMoneyHint)); } }

        public string HardMoneyHint { get { return _localizationData.Get(nameof(BalloonHint) + "." + nameof(HardMoneyHint)); } }

        public string CrateHint { get { return _localizationData.Get(nameof(BalloonHint) + "." + nameof(CrateHint)); } }

        public string CarTokenHint { get { return _localizationData.Get(nameof(BalloonHint) + "." + nameof(CarTokenHint)); } }

        public string WeaponTokenHint { get { return _localizationData.Get(nameof(BalloonHint) + "." + nameof(WeaponTokenHint)); } }

        void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _hintRect = _hintObj.GetComponent<RectTransform>();
            _hintObj.SetActive(false);
        }

        public void ShowBalloonHint(PointerEventData eventData, string type, bool smallIcon = false)
        {
            // Set before DoShow, because DoShow reads it.
            _smallIcon = smallIcon;
            DoShow(eventData);
            SetText(type);
        }

        public void ShowBalloonHint(PointerEventData eventData, ChestsRewardDef def)
        {
            DoShow(eventData);
            SetText(def.ItemType, def.ItemId);
        }

        private void DoShow(PointerEventData eventData)
        {
            // Uses the world position of the object the pointer raycast hit, so this requires
            // eventData to have a raycast hit.
            Rect rect = eventData.pointerCurrentRaycast.gameObject.transform.GetComponent<RectTransform>().rect;
            Vector3 position = eventData.pointerCurrentRaycast.gameObject.transform.position;

            // Activated before its size is read, so the hint rect is measured while it is active.
            _hintObj.SetActive(true);

            // Upper limit that keeps the balloon 15 units inside the top of this component's rect,
            // measured from the center. For example, a height of 800 with a hint 100 high gives
            // 400 − 50 − 15 = 335.
            float maxHeight = GetComponent<RectTransform>().rect.height / 2.0f - _hintRect.rect.height / 2.0f - 15.0f;

            Vector3 localPos = _hintObj.transform.parent.InverseTransformPoint(position);

                // Small icons lift the balloon by 30 units and others by a full hint height. For
                // example, a target at y = 300 with a 100-unit hint gives 400, which the limit
                // above cuts to 335.
                float height = _smallIcon ? localPos.y + 30.0f : localPos.y + _hintRect.rect.height;

            if(height > maxHeight)
            {
                height = maxHeight;
            }

            _hintObj.transform.localPosition = new Vector3(localPos.x, height, 0.0f);

            Debug.Log(gameObject.name + " " + GetComponent<RectTransform>().rect.height);
        }

        private void SetText(string itemType, string itemId = "")
        {
            switch(itemType)
            {
                case "ingame":
                    _hintText.text = SoftMoneyHint;
                    break;
                case "real":
                    _hintText.text = HardMoneyHint;
                    break;
                case "tokens":
                    if(string.IsNullOrEmpty(itemId))
                    {
                        Debug.LogError("Token hint itemId can't be null or empty");
                    }
                    // Clears the shared builder so the rarity text from the previous hint does not
                    // carry over.
                    _stringBuilder.Length = 0;
                    // Car definitions are checked first. Any id that is not a car is read from the
                    // weapon dictionary, whose indexer throws when the id is missing there too.
                    if(_definitions.Defs.CarDefDict.ContainsKey(itemId))
                    {
                        CarDef def = _definitions.Defs.CarDefDict[itemId];
                        // A rarity of 0 or less gives an empty label, still wrapped in the color
                        // tag. Otherwise the label uses the "rarity_female_" key with the rarity
                        // number appended.
                        _stringBuilder.ConcatFormat("<color=#{0}>{1}</color>", _rarity.GetRarity(def.Rarity).GetHexColor(), def.Rarity <= 0 ? string.Empty : _localizationData.Get("rarity_female_" + def.Rarity));
                        _hintText.text = _localizationData.Format(nameof(BalloonHint) + "." + nameof(CarTokenHint), _stringBuilder, _localizationData.Get(def.Name));
                    }
                    else
                    {
                        WeaponDef def = _definitions.Defs.WeaponDefDict[itemId];
                        _stringBuilder.ConcatFormat("<color=#{0}>{1}</color>", _rarity.GetRarity(def.Rarity).GetHexColor(), def.Rarity <= 0 ? string.Empty : _localizationData.Get("rarity_female_" + def.Rarity));
                        _hintText.text = _localizationData.Format(nameof(BalloonHint) + "." + nameof(WeaponTokenHint), _stringBuilder, _localizationData.Get(def.Name));
                    }
                    break;
                default:
                    _hintText.text = CrateHint;
                    break;
            }
        }

        public void HideBalloonHint()
        {
            _smallIcon = false;
            _hintObj.SetActiveFast(false);
        }
    }

}
