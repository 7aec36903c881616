/*
 * Gives chest rewards to the player's money, cars or weapons according to each reward's item type,
 * and lets a chest be bought and opened at once.
 */
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class DesertWarsChestModule : ChestModule
	{
		[UnityDI.Dependency] private MoneyModule _moneyModule;

		[UnityDI.Dependency] private CarsModule _carsModule;

		[UnityDI.Dependency] private WeaponsModule _weaponsModule;

		protected override void GiveReward(ChestsRewardDef reward)
		{
			// Item types other than the five listed are ignored without error.
			switch (reward.ItemType)
			{
				case "ingame":
					_moneyModule.AddIngame(reward.Amount);
					break;
				case "real":
					_moneyModule.AddReal(reward.Amount);
					break;
				case "tokens":
					_moneyModule.AddTokens(reward.ItemId, reward.Amount);
					break;
				case "car":
					_carsModule.AddCar(reward.ItemId);
					break;
				case "weapon":
					_weaponsModule.AddWeapon(reward.ItemId);
					break;
			}
		}

		[SharedCommand]
		internal List<ChestsRewardDef> BuyChestByTag(string chestTag)
		{
			var chest = GetChestByTag(chestTag);
			// TryToSpend is asked for both the ingame price and the instant-open cost. When it
			// fails, nothing is given and null is returned.
			if (chest == null || !_moneyModule.TryToSpend(chest.PriceIngame, chest.ImmediatelyOpenCost))
				return null;
			return GiveChest(chest);
		}

		[SharedCommand]
		internal void DebugGiveReward(string rewardId)
		{
			// This runs only under debug settings, and First throws for an unknown reward id.
			if (SharedLogicSettings.IsDebug)
				GiveReward(_rewardDefs.First(r => r.Id == rewardId));
		}
	}
}
