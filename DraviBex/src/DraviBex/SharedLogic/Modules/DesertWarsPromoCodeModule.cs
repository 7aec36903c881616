/*
 * After the base handler runs, an "add_hard" promo credits its parameter as real currency. The
 * parameter is parsed with int.Parse, which throws on non-numeric text; other functions get only
 * the base handling.
 */
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class DesertWarsPromoCodeModule : PromoModule
    {
        [UnityDI.Dependency] private MoneyModule _moneyModule;
        
        protected override void GivePromoBonusToPlayer(string function, string parameter)
        {
            base.GivePromoBonusToPlayer(function, parameter);
            if (function == "add_hard")
            {
                var amount = int.Parse(parameter);
                    
                _moneyModule.AddReal(amount);
            }
        }
    }
}
