using DraviBex.PremiumShop;

namespace DesertWars
{
    /// <summary>The game's purchaser.</summary>
    public class DesertWarsPurchaser : Purchaser
    {
    }
}
