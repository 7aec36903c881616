/*
 * Currency shop screen. At start it creates one BankScreenItem per bank card definition and places
 * it in the in-game or the real-money list according to the card's money type. The template item
 * is hidden after the copies are made, and Close hides the whole screen through Gui.
 */
using DraviBex.PremiumShop;
using DraviBex.UI;
using UnityDI;
using DesertWars;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;

using UnityEngine;

namespace DesertWars
{


    public class BankScreen : MonoBehaviour
    {

        [Dependency]
        private Definitions _definitions;

        [Dependency]
        private Purchaser _purchaser;

        [Dependency]
        private Gui _gui;

        [SerializeField]
        private BankScreenItem _bankScreenItemPrefab;

        [SerializeField]
        private RectTransform _ingameContainer;

        [SerializeField]
        private RectTransform _realContainer;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            foreach(var bankCardsDef in _definitions.BankCardsDefs)
            {
                // Only MoneyType.Ingame goes to the in-game list, and every other money type goes
                // to the real-money list.
                RectTransform container = bankCardsDef.MoneyType != MoneyType.Ingame ? _realContainer : _ingameContainer;
                BankScreenItem item = GameObject.Instantiate(_bankScreenItemPrefab);
                RectTransform rect = item.GetComponent<RectTransform>();
                // worldPositionStays is false, so the copy keeps its prefab-local size and
                // position, which the container's layout then arranges.
                rect.SetParent(container, false);
                item.Def = bankCardsDef;
            }

            // Deactivated only after the loop, so the copies made from it start out active.
            _bankScreenItemPrefab.gameObject.SetActive(false);
        }

        public void Close()
        {
            _gui.Hide(gameObject);
        }
    }

}
