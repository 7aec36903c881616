/*
 * Draws a chest reward as an icon and an amount, picking one of three serialized sprites by item
 * type: "ingame" uses the soft icon, "real" the hard icon and "tokens" the token icon.
 * Dependencies are injected at the start of every Draw call. Any other item type leaves both the
 * icon and the amount text as they were.
 */
using System.Globalization;
using DraviBex.Chests;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class QuestRewardDrawer : ChestsRewardDrawer
    {
        [Dependency] protected LocalizationData _localizationData;
        [Dependency] protected SpritesDatabase  _spritesDatabase;
        
        [SerializeField] protected Sprite _softIcon;
        [SerializeField] protected Sprite _hardIcon;
        [SerializeField] protected Sprite _tokenIcon;
        [SerializeField] protected Image _icon;
        [SerializeField] protected Text  _amount;

        public override void Draw(ChestsRewardDef chestsRewardDef)
        {
            ContainerHolder.Container.BuildUp(this);
            
            switch (chestsRewardDef.ItemType)
            {
                case "ingame":
                    _icon.sprite = _softIcon;
                    // The "0" format with invariant culture prints the amount with no decimals or
                    // group separators.
                    _amount.text = chestsRewardDef.Amount.ToString("0", CultureInfo.InvariantCulture);
                    break;
                
                case "real":
                    _icon.sprite = _hardIcon;
                    _amount.text = chestsRewardDef.Amount.ToString("0", CultureInfo.InvariantCulture);
                    break;
                
                case "tokens":
                    _icon.sprite = _tokenIcon;
                    _amount.text = chestsRewardDef.Amount.ToString("0", CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
}
