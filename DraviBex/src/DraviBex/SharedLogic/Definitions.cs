/*
 * Holds the game's definition tables, each list tagged with GooglePageRef naming the page its rows
 * come from. Most lists have a companion dictionary that indexes the same rows by their Id.
 * OnAfterDeserialize is the only code here that fills those dictionaries, so they match the lists
 * only after it has run, and any later change to a list needs another call. Four tables have no
 * dictionary and are read as lists only: bot presets, chest reward pools, chest reward pool lists
 * and premium shop claims.
 */
using System.Collections.Generic;
using DesertWars;
using DraviBex.Serialization;
using DraviBex.SharedLogic.Modules;
using SharedLogicBase.Sources;
using UnityEngine;

namespace DraviBex.SharedLogic
{
	/// <summary>
	/// The field initializers give a fresh instance empty lists and dictionaries rather than nulls,
	/// so running OnAfterDeserialize on an unfilled instance gives empty lookups instead of
	/// throwing.
	/// </summary>
	[System.Serializable]
	public class Definitions: IGameDefinitions
	{

		/// <summary>
		/// Does nothing beyond the field initializers; a public parameterless constructor lets a
		/// serializer create the object before it fills the fields.
		/// </summary>
		public Definitions()
		{
		}
		
		/// <summary>
		/// Each row needs a non-null Id that no other row on this page uses, because
		/// OnAfterDeserialize adds every row to PushNotificationDefDict with Dictionary.Add.
		/// </summary>
		[GooglePageRef("PushNotifications")]
		public List<DesertWars.PushNotificationDef> PushNotificationDefs = new List<DesertWars.PushNotificationDef>();
		/// <summary>
		/// Holds the list's rows keyed by Id. An Id that is not in the list throws
		/// KeyNotFoundException through the indexer and returns false through TryGetValue.
		/// </summary>
		public Dictionary<string, DesertWars.PushNotificationDef> PushNotificationDefDict = new Dictionary<string, DesertWars.PushNotificationDef>();
		
		/// <summary>
		/// BattleResultsModule binds its own list to this same page and picks rows by PlayerLevel,
		/// so BattleRevenueDefDict only serves lookups by Id.
		/// </summary>
		[GooglePageRef("BattleRevenues")]
		public List<DraviBex.SharedLogic.Modules.BattleRevenueDef> BattleRevenueDefs = new List<DraviBex.SharedLogic.Modules.BattleRevenueDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.BattleRevenueDef> BattleRevenueDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.BattleRevenueDef>();
		
		[GooglePageRef("Cars")]
		public List<DraviBex.SharedLogic.Modules.CarDef> CarDefs = new List<DraviBex.SharedLogic.Modules.CarDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.CarDef> CarDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.CarDef>();
		
		/// <summary>
		/// This table is indexed apart from CarDefs, so a car and an upgrade may share an Id
		/// without a clash; Ids only need to be unique within one page.
		/// </summary>
		[GooglePageRef("CarUpgrades")]
		public List<DraviBex.SharedLogic.Modules.CarUpgradeDef> CarUpgradeDefs = new List<DraviBex.SharedLogic.Modules.CarUpgradeDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.CarUpgradeDef> CarUpgradeDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.CarUpgradeDef>();
		
		/// <summary>
		/// OnAfterDeserialize leaves this list as loaded, so readers must search it themselves.
		/// </summary>
		[GooglePageRef("BotPresets")]
		public List<BotPreset> BotPresets = new List<BotPreset>();
		
		[GooglePageRef("ChestRewards")]
		public List<DraviBex.SharedLogic.Modules.ChestsRewardDef> ChestsRewardDefs = new List<DraviBex.SharedLogic.Modules.ChestsRewardDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.ChestsRewardDef> ChestsRewardDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.ChestsRewardDef>();
		
		/// <summary>
		/// List-only: OnAfterDeserialize builds no index for pool rows.
		/// </summary>
		[GooglePageRef("ChestRewardsPool")]
		public List<DraviBex.SharedLogic.Modules.ChestsRewardPoolDef> ChestsRewardPoolDefs = new List<DraviBex.SharedLogic.Modules.ChestsRewardPoolDef>();
		
		[GooglePageRef("Chests")]
		public List<DraviBex.SharedLogic.Modules.ChestDef> ChestDefs = new List<DraviBex.SharedLogic.Modules.ChestDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.ChestDef> ChestDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.ChestDef>();
		
		/// <summary>
		/// List-only like the pools; rows are read in list order.
		/// </summary>
		[GooglePageRef("ChestRewardsPoolList")]
		public List<DraviBex.SharedLogic.Modules.ChestsRewardPoolListDef> ChestsRewardPoolListDefs = new List<DraviBex.SharedLogic.Modules.ChestsRewardPoolListDef>();
		
		/// <summary>
		/// The page name ChestsOrder differs from the field name, so trace a page to its field by
		/// the attribute text.
		/// </summary>
		[GooglePageRef("ChestsOrder")]
		public List<DraviBex.SharedLogic.Modules.ChestOrderDef> ChestOrderDefs = new List<DraviBex.SharedLogic.Modules.ChestOrderDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.ChestOrderDef> ChestOrderDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.ChestOrderDef>();
		
		/// <summary>
		/// Indexed apart from ChestOrderDefs, so the two order tables may reuse each other's Ids.
		/// </summary>
		[GooglePageRef("KingChestsOrder")]
		public List<DraviBex.SharedLogic.Modules.KingChestOrderDef> KingChestOrderDefs = new List<DraviBex.SharedLogic.Modules.KingChestOrderDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.KingChestOrderDef> KingChestOrderDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.KingChestOrderDef>();
		
		/// <summary>
		/// A separate table from BattleRevenueDefs, with its own Id dictionary.
		/// </summary>
		[GooglePageRef("Revenues")]
		public List<DraviBex.SharedLogic.Modules.RevenueDef> RevenueDefs = new List<DraviBex.SharedLogic.Modules.RevenueDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.RevenueDef> RevenueDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.RevenueDef>();
		
		[GooglePageRef("BankCardsDefs")]
		public List<DraviBex.SharedLogic.Modules.BankCardsDef> BankCardsDefs = new List<DraviBex.SharedLogic.Modules.BankCardsDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.BankCardsDef> BankCardsDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.BankCardsDef>();
		
		[GooglePageRef("Premium")]
		public List<DraviBex.SharedLogic.Modules.PremiumPackDef> PremiumPackDefs = new List<DraviBex.SharedLogic.Modules.PremiumPackDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.PremiumPackDef> PremiumPackDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.PremiumPackDef>();
		
		[GooglePageRef("Lockers")]
		public List<DraviBex.SharedLogic.Modules.LockerDef> LockerDefs = new List<DraviBex.SharedLogic.Modules.LockerDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.LockerDef> LockerDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.LockerDef>();
		
		/// <summary>
		/// Dictionary lookup does not keep page order, so iterate ExperienceDefs when the row order
		/// matters.
		/// </summary>
		[GooglePageRef("Experience")]
		public List<DraviBex.SharedLogic.Modules.ExperienceDef> ExperienceDefs = new List<DraviBex.SharedLogic.Modules.ExperienceDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.ExperienceDef> ExperienceDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.ExperienceDef>();
		
		[GooglePageRef("Offers")]
		public List<DraviBex.SharedLogic.Modules.OfferDef> OfferDefs = new List<DraviBex.SharedLogic.Modules.OfferDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.OfferDef> OfferDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.OfferDef>();
		
		/// <summary>
		/// The field and dictionary names drop the Def suffix, but OnAfterDeserialize rebuilds this
		/// index the same way as the others.
		/// </summary>
		[GooglePageRef("LeaderboardLeagues")]
		public List<DraviBex.SharedLogic.Modules.LeaderboardLeague> LeaderboardLeagues = new List<DraviBex.SharedLogic.Modules.LeaderboardLeague>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.LeaderboardLeague> LeaderboardLeagueDict = new Dictionary<string, DraviBex.SharedLogic.Modules.LeaderboardLeague>();
		
		[GooglePageRef("PremiumShopItems")]
		public List<DraviBex.SharedLogic.Modules.PremiumShopItemDef> PremiumShopItemDefs = new List<DraviBex.SharedLogic.Modules.PremiumShopItemDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.PremiumShopItemDef> PremiumShopItemDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.PremiumShopItemDef>();
		
		/// <summary>
		/// List-only; of the premium shop tables, only PremiumShopItemDefs gets an Id dictionary.
		/// </summary>
		[GooglePageRef("PremiumShopClaims")]
		public List<DraviBex.SharedLogic.Modules.PremiumShopClaimDef> PremiumShopClaimDefs = new List<DraviBex.SharedLogic.Modules.PremiumShopClaimDef>();
		
		[GooglePageRef("Property")]
		public List<DraviBex.SharedLogic.Modules.PropertyDef> PropertyDefs = new List<DraviBex.SharedLogic.Modules.PropertyDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.PropertyDef> PropertyDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.PropertyDef>();
		
		[GooglePageRef("Quests")]
		public List<DraviBex.SharedLogic.Modules.QuestDef> QuestDefs = new List<DraviBex.SharedLogic.Modules.QuestDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.QuestDef> QuestDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.QuestDef>();
		
		/// <summary>
		/// The TokenShopPool page fills TokenShopItemDefs and TokenShopItemDefDict.
		/// </summary>
		[GooglePageRef("TokenShopPool")]
		public List<DraviBex.SharedLogic.Modules.TokenShopItemDef> TokenShopItemDefs = new List<DraviBex.SharedLogic.Modules.TokenShopItemDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.TokenShopItemDef> TokenShopItemDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.TokenShopItemDef>();
		
		[GooglePageRef("Weapons")]
		public List<DraviBex.SharedLogic.Modules.WeaponDef> WeaponDefs = new List<DraviBex.SharedLogic.Modules.WeaponDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.WeaponDef> WeaponDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.WeaponDef>();
		
		[GooglePageRef("WeaponUpgrades")]
		public List<DraviBex.SharedLogic.Modules.WeaponUpgradeDef> WeaponUpgradeDefs = new List<DraviBex.SharedLogic.Modules.WeaponUpgradeDef>();
		public Dictionary<string, DraviBex.SharedLogic.Modules.WeaponUpgradeDef> WeaponUpgradeDefDict = new Dictionary<string, DraviBex.SharedLogic.Modules.WeaponUpgradeDef>();
		
		/// <summary>
		/// Rebuilds each dictionary from its list, one table after another in field order. If a row
		/// has a null or repeated Id, Add throws and the rebuild stops there: earlier tables are
		/// already rebuilt, the failing one is partly filled, and later ones keep whatever they
		/// held before the call. An empty list leaves an empty dictionary.
		/// </summary>
		public void OnAfterDeserialize()
		{
			// Clearing first lets the method run again on the same instance; without it, a second
			// call would throw on the first Id already present.
			PushNotificationDefDict.Clear();
			for (int i = 0; i < PushNotificationDefs.Count; i++)
			{
				var current = PushNotificationDefs[i];
				// Add rather than the indexer, so a repeated Id throws ArgumentException instead
				// of the later row silently replacing the earlier. For example, rows with Ids a,
				// b, a fail on the third row.
				PushNotificationDefDict.Add(current.Id, current);
			}
			;
			
			BattleRevenueDefDict.Clear();
			for (int i = 0; i < BattleRevenueDefs.Count; i++)
			{
				var current = BattleRevenueDefs[i];
				BattleRevenueDefDict.Add(current.Id, current);
			}
			;
			
			CarDefDict.Clear();
			for (int i = 0; i < CarDefs.Count; i++)
			{
				var current = CarDefs[i];
				CarDefDict.Add(current.Id, current);
			}
			;
			
			CarUpgradeDefDict.Clear();
			for (int i = 0; i < CarUpgradeDefs.Count; i++)
			{
				var current = CarUpgradeDefs[i];
				CarUpgradeDefDict.Add(current.Id, current);
			}
			;
			
			ChestsRewardDefDict.Clear();
			for (int i = 0; i < ChestsRewardDefs.Count; i++)
			{
				var current = ChestsRewardDefs[i];
				ChestsRewardDefDict.Add(current.Id, current);
			}
			;
			
			ChestDefDict.Clear();
			for (int i = 0; i < ChestDefs.Count; i++)
			{
				var current = ChestDefs[i];
				ChestDefDict.Add(current.Id, current);
			}
			;
			
			ChestOrderDefDict.Clear();
			for (int i = 0; i < ChestOrderDefs.Count; i++)
			{
				var current = ChestOrderDefs[i];
				ChestOrderDefDict.Add(current.Id, current);
			}
			;
			
			KingChestOrderDefDict.Clear();
			for (int i = 0; i < KingChestOrderDefs.Count; i++)
			{
				var current = KingChestOrderDefs[i];
				KingChestOrderDefDict.Add(current.Id, current);
			}
			;
			
			RevenueDefDict.Clear();
			for (int i = 0; i < RevenueDefs.Count; i++)
			{
				var current = RevenueDefs[i];
				RevenueDefDict.Add(current.Id, current);
			}
			;
			
			BankCardsDefDict.Clear();
			for (int i = 0; i < BankCardsDefs.Count; i++)
			{
				var current = BankCardsDefs[i];
				BankCardsDefDict.Add(current.Id, current);
			}
			;
			
			PremiumPackDefDict.Clear();
			for (int i = 0; i < PremiumPackDefs.Count; i++)
			{
				var current = PremiumPackDefs[i];
				PremiumPackDefDict.Add(current.Id, current);
			}
			;
			
			LockerDefDict.Clear();
			for (int i = 0; i < LockerDefs.Count; i++)
			{
				var current = LockerDefs[i];
				LockerDefDict.Add(current.Id, current);
			}
			;
			
			ExperienceDefDict.Clear();
			for (int i = 0; i < ExperienceDefs.Count; i++)
			{
				var current = ExperienceDefs[i];
				ExperienceDefDict.Add(current.Id, current);
			}
			;
			
			OfferDefDict.Clear();
			for (int i = 0; i < OfferDefs.Count; i++)
			{
				var current = OfferDefs[i];
				OfferDefDict.Add(current.Id, current);
			}
			;
			
			LeaderboardLeagueDict.Clear();
			for (int i = 0; i < LeaderboardLeagues.Count; i++)
			{
				var current = LeaderboardLeagues[i];
				LeaderboardLeagueDict.Add(current.Id, current);
			}
			;
			
			PremiumShopItemDefDict.Clear();
			for (int i = 0; i < PremiumShopItemDefs.Count; i++)
			{
				var current = PremiumShopItemDefs[i];
				PremiumShopItemDefDict.Add(current.Id, current);
			}
			;
			
			PropertyDefDict.Clear();
			for (int i = 0; i < PropertyDefs.Count; i++)
			{
				var current = PropertyDefs[i];
				PropertyDefDict.Add(current.Id, current);
			}
			;
			
			QuestDefDict.Clear();
			for (int i = 0; i < QuestDefs.Count; i++)
			{
				var current = QuestDefs[i];
				QuestDefDict.Add(current.Id, current);
			}
			;
			
			TokenShopItemDefDict.Clear();
			for (int i = 0; i < TokenShopItemDefs.Count; i++)
			{
				var current = TokenShopItemDefs[i];
				TokenShopItemDefDict.Add(current.Id, current);
			}
			;
			
			WeaponDefDict.Clear();
			for (int i = 0; i < WeaponDefs.Count; i++)
			{
				var current = WeaponDefs[i];
				WeaponDefDict.Add(current.Id, current);
			}
			;
			
			// Last table; when the method returns without throwing, every dictionary matches its
			// list.
			WeaponUpgradeDefDict.Clear();
			for (int i = 0; i < WeaponUpgradeDefs.Count; i++)
			{
				var current = WeaponUpgradeDefs[i];
				WeaponUpgradeDefDict.Add(current.Id, current);
			}
			;
			
		}
	}
}
