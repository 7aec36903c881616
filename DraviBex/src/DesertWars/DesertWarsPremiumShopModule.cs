/*
 * Routes a validated in-app purchase to the module that grants it by looking up the SKU id in
 * three definition lists, in a fixed order: bank card packs, premium packs, then offers matched on
 * their BankId. After a grant, the car power modifier is reset and OnPurchase is scheduled so
 * listeners run after the command. An id found in none of the lists throws before either of those
 * steps runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Serialization;
using DraviBex.ServerShared;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogic.Modules;
using UnityDI;

namespace DesertWars
{
    public class DesertWarsPremiumShopModule : PremiumShopModule
    {
        [GooglePageRef("BankCardsDefs")] [UnityDI.Dependency] private List<BankCardsDef> _bankCards;
        
        [GooglePageRef("Premium")] [UnityDI.Dependency] private List<PremiumPackDef> _premiumPacks;

        [UnityDI.Dependency] private List<OfferDef> _offers;
        
        [UnityDI.Dependency] private MoneyModule _moneyModule;

        [UnityDI.Dependency] private PremiumModule _premiumModule;
        
        [UnityDI.Dependency] private DesertWarsOffersModule _offersModule;
        
        [UnityDI.Dependency] private ExperienceModule _expModule;
        
        /// <summary>
        /// Created in the constructor on ScheduledActionCaller and scheduled once per granted
        /// purchase in ClaimItemReward.
        /// </summary>
        public ScheduledAction OnPurchase;
        
        public DesertWarsPremiumShopModule() 
        {
            OnPurchase = new ScheduledAction(ScheduledActionCaller);
        }

        /// <summary>
        /// The checks run in order, so an id in several lists resolves to the first match. For
        /// example, a bank card id that is also an offer's BankId is treated as Pack and never
        /// reaches PackageOffer.
        /// </summary>
        private PurchaseType GetPurchaseType(string id)
        {
            if (_bankCards.Any(x => x.Id == id))
            {
                return PurchaseType.Pack;
            }
            
            if (_premiumPacks.Any(x => x.Id == id))
            {
                return PurchaseType.Premium;
            }

            if (_offers.Any(x => x.BankId == id))
            {
                return PurchaseType.PackageOffer;
            }

            return PurchaseType.Unknown;
        }
        
        protected override void ClaimItemReward(string skuId, IapValidateResult validatorResult)
        {
            switch ( GetPurchaseType(skuId))
            {
                case PurchaseType.Pack:
                    _moneyModule.ProceedPack(skuId);
                    break;
                
                case PurchaseType.Premium:
                    _premiumModule.OnBuyPremiumPackage(skuId);
                    break;
                
                case PurchaseType.PackageOffer:
                    _offersModule.ClaimOffer(skuId);
                    break;
                    
                // Only Unknown lands here, and the exception message is that enum name.
                default:
                    throw new NotImplementedException(GetPurchaseType(skuId).ToString());
            }
            
            _expModule.ResetCarPowerMod();
            OnPurchase.Schedule();
        }

        private enum PurchaseType
        {
            Unknown,
            Pack,
            Premium,
            PackageOffer
        }
    }
}
