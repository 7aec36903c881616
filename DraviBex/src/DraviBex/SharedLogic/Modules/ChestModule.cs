/*
 * Draws chest rewards from weighted pools and hands each one to the subclass through GiveReward.
 * Every pool-list row of the chest names a pool and a count, and that many draws are made from
 * that pool using RandomModule, weighted by each entry's Weight. All rewards are drawn first and
 * given afterwards, and the list is then returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>
	/// Opens chests: each pool listed for a chest gives its count of rewards, drawn by weight.
	/// </summary>
	public abstract class ChestModule : SharedLogicModule<ChestModuleState>
	{
		[GooglePageRef("Chests")] [UnityDI.Dependency]
		protected List<ChestDef> _chestDefs;

		[GooglePageRef("ChestRewardsPoolList")] [UnityDI.Dependency]
		private List<ChestsRewardPoolListDef> _poolListDefs;

		[GooglePageRef("ChestRewardsPool")] [UnityDI.Dependency]
		private List<ChestsRewardPoolDef> _poolDefs;

		[GooglePageRef("ChestRewards")] [UnityDI.Dependency]
		protected List<ChestsRewardDef> _rewardDefs;

		[UnityDI.Dependency]
		private RandomModule _randomModule;

		public ChestDef GetChestByTag(string tag)
		{
			return _chestDefs.FirstOrDefault(c => c.Tag == tag);
		}

		public List<ChestsRewardDef> GiveChestByTag(string tag)
		{
			var chest = GetChestByTag(tag) ?? throw new Exception("No chest with tag " + tag);
			return GiveChest(chest);
		}

		protected List<ChestsRewardDef> GiveChest(ChestDef chest)
		{
			var rewards = new List<ChestsRewardDef>();
			foreach (var list in _poolListDefs.Where(l => l.ChestId == chest.Id))
			{
				var pool = _poolDefs.Where(p => p.PoolId == list.PoolId).ToList();
				int total = pool.Sum(p => p.Weight);
				// A pool whose total weight is zero yields nothing, because the loop never runs.
				for (int i = 0; i < list.Count && total > 0; i++)
				{
					int roll = _randomModule.RandomInt(total);
					// Weights are subtracted until roll goes below zero. Example: weights 3 and 1
					// with a roll of 3 give 3-3=0, which is not below zero, then 0-1=-1, so the
					// second entry is picked.
					var picked = pool.First(p => (roll -= p.Weight) < 0);
					rewards.Add(_rewardDefs.First(r => r.Id == picked.RewardId));
				}
			}
			foreach (var reward in rewards)
				GiveReward(reward);
			return rewards;
		}

		protected abstract void GiveReward(ChestsRewardDef reward);

		[SharedCommand]
		internal List<ChestsRewardDef> GiveChestById(string chestId)
		{
			// First throws when no chest def has this id; the rarity command below throws the same
			// way for an unknown rarity.
			return GiveChest(_chestDefs.First(c => c.Id == chestId));
		}

		[SharedCommand]
		internal List<ChestsRewardDef> GiveChestByRarity(int chestRarity)
		{
			return GiveChest(_chestDefs.First(c => c.Rarity == chestRarity));
		}
	}

	[MessagePack.MessagePackObject]
	public class ChestModuleState
	{
	}
}
