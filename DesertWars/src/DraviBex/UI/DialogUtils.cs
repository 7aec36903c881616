using System;
using DesertWars;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using UnityDI;

namespace DraviBex.UI
{
    /// <summary>The shared confirmation dialogs, shown in the message box.</summary>
    public class DialogUtils
    {
        [Dependency] private Gui _gui;
        [Dependency] private LocalizationData _localization;

        /// <summary>Asks to pay the price for the item; OK runs onConfirm.</summary>
        public void ConfirmIngamePurchase(string title, string price, Action onConfirm)
        {
            GenericMessageBoxScreen.Show(new GenericMessageBoxDef
            {
                Caption = title,
                Description = price,
                ButtonALabel = _localization.Get("SystemOK"),
                ButtonAAction = onConfirm,
                AutoHide = true
            });
        }

        /// <summary>Offers to convert the crystals that cover the missing money; onConverted runs once it is done.</summary>
        public void ConvertHardToSoft(int shortage, Action onConverted)
        {
            var crystals = (shortage + MoneyModule.HardToSoftRate - 1) / MoneyModule.HardToSoftRate;
            GenericMessageBoxScreen.Show(new GenericMessageBoxDef
            {
                Caption = _localization.Get("Message"),
                Description = crystals + " <sprite name=money_hard>",
                ButtonALabel = _localization.Get("SystemOK"),
                ButtonAAction = () =>
                {
                    if (SharedLogicCommand.MoneyModule.ConvertHardToSoft(crystals))
                        onConverted();
                },
                AutoHide = true
            });
        }

        public void GoToPremiumShop()
        {
            _gui.Show<PremiumShopScreen>(GuiScreenType.FullScreen);
        }
    }
}
