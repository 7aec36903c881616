/*
 * Shows one token shop slot: the car or weapon on offer, its price, the player's token progress
 * toward the next upgrade and whether the deal is already bought. The owning screen sets the slot
 * id before activation. OnEnable then subscribes to the module's refresh event and redraws at
 * once. Buy asks for confirmation and sends the slot purchase command only while the slot is not
 * bought.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DesertWars;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.SharedLogicClient;
using UnityDI;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DraviBex.Utils;

public class TokenShopItem : MonoBehaviour
{
    [Dependency]
    private Definitions _defs;
    [Dependency]
    private Rarity _rarity;
    [Dependency]
    private LocalizationData _loc;
    [Dependency]
    private DraviBex.UI.SpritesDatabase _spritesDatabase;
    [Dependency]
    private CarsModule _carsModule;
    [Dependency]
    private WeaponsModule _weaponsModule;
    [Dependency]
    private MoneyModule _moneyModule;
    [Dependency]
    private TokenShopModule _tokenShopModule;
    [Dependency]
    private Gui _gui;
    [Dependency]
    private DialogUtils _dialogUtils;

    [SerializeField] private TextMeshProUGUI _title;
    [SerializeField] private TextMeshProUGUI _rarityType;
    [SerializeField] private TextMeshProUGUI _amount;
    [SerializeField] private TextMeshProUGUI _price;
    [SerializeField] private TextMeshProUGUI _level;
    [SerializeField] private TextMeshProUGUI _tokenCount;
    [SerializeField] private Image _itemIcon;
    [SerializeField] private Image _glow;
    [SerializeField] private Slider _slider;
    [SerializeField] private GameObject _upgradable;
    [SerializeField] private GameObject _bought;
    [SerializeField] private Button _button;
    
    /// <summary>
    /// Index of the module slot this card shows; it must be set before the card is enabled.
    /// </summary>
    public int slotId;
    /// <summary>
    /// Definition id of the current deal, rewritten on each refresh and matched by the shop screen
    /// when it retries a purchase.
    /// </summary>
    public string itemId;

    private void Awake()
    {
        ContainerHolder.Container.BuildUp(this);
    }
    
    private void OnEnable()
    {
        _tokenShopModule.OnTokenShopRefreshed.Subscribe(Refresh);
        Refresh();
    }
    
    private void OnDisable()
    {
        _tokenShopModule.OnTokenShopRefreshed.Unsubscribe(Refresh);
    }

    public void Refresh()
    {
        var tokenShopSlot = _tokenShopModule.GetItemInSlot(slotId);
        // The slot holds a deal definition id; the dictionary indexer throws if that id is
        // missing.
        SetDef(_defs.TokenShopItemDefDict[tokenShopSlot.ItemDefId]);
    }

    private void SetDef(TokenShopItemDef itemDef)
    {
        itemId = itemDef.Id;

        StringCache.builder.Length = 0;
        _amount.SetText(StringCache.builder.ConcatFormat("x{0}", itemDef.Amount));
        
        var icon = itemDef.Currency == MoneyType.SoftMoney ? "money_soft" : "money_hard";
        StringCache.builder.Length = 0;
        // Price followed by a TMP inline sprite for the soft or hard currency.
        _price.SetText(StringCache.builder.ConcatFormat("{0} <sprite name={1}>", itemDef.Price, icon));

        var nameKey = string.Empty;
        var rarityKey = string.Empty;
        var iconName = string.Empty;
        LootboxContentDescription rarity;
        
        // Any item not found among the cars is looked up as a weapon.
        if (_defs.CarDefDict.ContainsKey(itemDef.ItemId))
        {
            var carDef = _defs.CarDefDict[itemDef.ItemId];

            nameKey = carDef.Name;
            rarity = _rarity.GetRarity(carDef.Rarity);
            rarityKey = rarity.Car;
            iconName = carDef.Icon;
            
            var nextUpgrade = _carsModule.GetNextOrLastUpgrade(carDef.Id);
            // Shows the upgrade's level plus one, so level 2 is shown as 3.
            _level.SetText(StringCache.ToStringFast(nextUpgrade.Level + 1));
            StringCache.builder.Length = 0;
            _tokenCount.SetText(StringCache.builder.ConcatFormat("{0}/{1}", _moneyModule.Tokens(itemDef.ItemId),
                nextUpgrade.TokenPrice));

            // Multiplying by 1f forces float division, so 30 tokens of 40 gives 0.75. The
            // upgradable mark appears at 1 or more.
            _slider.value = _moneyModule.Tokens(itemDef.ItemId) * 1f / nextUpgrade.TokenPrice;

            _upgradable.SetActive(_slider.value >= 1f);
        }
        else
        {
           var weaponDef = _defs.WeaponDefDict[itemDef.ItemId];
            
            nameKey = weaponDef.Name;
            rarity = _rarity.GetRarity(weaponDef.Rarity);
            rarityKey = rarity.Weapon;
            iconName = weaponDef.Icon;
            
            var nextUpgrade = _weaponsModule.GetNextOrLastUpgrade(itemDef.ItemId);
            _level.SetText(StringCache.ToStringFast(nextUpgrade.Level + 1));

            StringCache.builder.Length = 0;
            _tokenCount.SetText(StringCache.builder.ConcatFormat("{0}/{1}", _moneyModule.Tokens(itemDef.ItemId),
                nextUpgrade.TokenPrice));

            _slider.value = _moneyModule.Tokens(itemDef.ItemId) * 1f / nextUpgrade.TokenPrice;

            _upgradable.SetActive(_slider.value >= 1f);
        }

        var sprite = _spritesDatabase.GetSprite(iconName);
        _itemIcon.sprite = sprite;

        var rarityColor = rarity.Color;
        // Color multiplication also scales alpha, so alpha is reset to 1 for the darker rarity
        // label.
        var rarityColorDark = rarityColor * 0.75f;
        rarityColorDark.a = 1f;

        // The glow uses the rarity color at 60% opacity, while the title below uses the unmodified
        // rarity.Color.
        rarityColor.a = 0.6f;
        _glow.color = rarityColor;

        StringCache.builder.Length = 0;
        // The color tag is left open; Buy appends a closing tag when it reuses this text.
        StringCache.builder.ConcatFormat("<color=#{0}>{1}", ColorUnitls.ColorToHex(rarity.Color), _loc.Get(nameKey));
        _title.SetText(StringCache.builder);

        StringCache.builder.Length = 0;
        StringCache.builder.ConcatFormat("<color=#{0}>{1}", ColorUnitls.ColorToHex(rarityColorDark), _loc.Get(rarityKey));
        _rarityType.SetText(StringCache.builder);

        // Bought slots show the bought mark instead of the price and cannot be pressed.
        var item = _tokenShopModule.GetItemInSlot(slotId);
        _price.gameObject.SetActive(!item.IsBought);
        _bought.gameObject.SetActive(item.IsBought);

        _button.interactable = !item.IsBought;
    }

    public void Buy()
    {
        var balloonHint = _gui.Get<BalloonHint>();
        if (balloonHint != null)
        {
            balloonHint.HideBalloonHint();
        }

        var slot = _tokenShopModule.GetItemInSlot(slotId);
        // This check also guards RetryItemPurchase, which calls Buy without checking the slot.
        if (!slot.IsBought)
        {
            GameStatistics.OnShopItemClick(itemId, PremiumShopScreen.CameFrom, SessionStatistics.SessionNumber);

            StringCache.builder.Length = 0;
            // Closes the rarity color left open in the title, then shows the amount in bold white.
            // ToString copies the shared builder's text before other code reuses the builder.
            StringCache.builder.ConcatFormat("{0} </color><color=#ffffff><b>({1})</b></color>",_title.text,_amount.text);
            _dialogUtils.ConfirmIngamePurchase(StringCache.builder.ToString(), _price.text, () =>
            {
                // Sent only if the player confirms.
                SharedLogicCommand.TokenShopModule.BuyCardInSlot(slotId);
            });
        }
    }
}
