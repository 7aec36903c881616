/*
 * Exposes game actions as static C# calls that turn their arguments into a MessagePack command and
 * hand back the processor's result on the same call. Each method copies its parameters into a
 * payload object of the matching S.* type and serializes that payload to bytes. It then wraps
 * those bytes with a fixed CommandId in a CommandContainer, serializes the container again and
 * passes the result to CommandProcessor.ExecuteCommand<T>. The only shared state is the processor,
 * resolved lazily from the UnityDI container on first use and cached from then on. No method
 * checks its arguments or enforces a call order; whatever the caller passes is sent unchanged.
 */
using MessagePack;
using DraviBex.SharedLogic;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;


namespace DraviBex.SharedLogicClient
{
    /// <summary>
    /// Static facade only: neither this class nor its nested classes hold instance data, so callers
    /// reach commands as SharedLogicCommand.Module.Method(...) without creating anything, and all
    /// of them share the one cached processor below.
    /// </summary>
    public class SharedLogicCommand
    {
        /// <summary>
        /// Backing field for the processor, null until the first command is issued; it is static on
        /// the outer class, so every nested module class shares it.
        /// </summary>
        private static CommandProcessor _commandProcessor;
        /// <summary>
        /// Lazy accessor used by every command method instead of the field, so no method can reach
        /// the processor before it has been resolved.
        /// </summary>
        private static CommandProcessor CommandProcessor
        {
            get
            {
                // Resolve only when nothing is cached; if the container ever handed back null, the
                // field stays null and the next access simply tries to resolve again.
                if (_commandProcessor == null)
                {
                    // The global DI container has to be able to produce a CommandProcessor by the
                    // time the first command method runs, because this is the only place the
                    // processor is obtained. After the first success the same instance serves all
                    // later calls, so registering a different CommandProcessor in the container
                    // afterwards does not reach these methods.
                    _commandProcessor = UnityDI.ContainerHolder.Container.Resolve<CommandProcessor>();
                }

                return _commandProcessor;
            }
        }

        /// <summary>
        /// Battle outcome commands; the premium flag comes in from the caller as a plain bool, so
        /// whether the player is premium is decided outside this class.
        /// </summary>
        public class BattleResultsModule
        {
            /// <summary>
            /// The BattleResult and the flag are serialized into the payload during this call, so
            /// changes the caller makes to battleResult afterwards are not part of the command
            /// already sent.
            /// </summary>
            [SharedCommand("")]
			public static void RegisterResult(
				S.BattleResult battleResult
,bool isPremium
			)
            {
                // Two-stage packing, repeated in every method below: the payload is serialized
                // first and its bytes stored in CommandData, so the container carries the
                // arguments as opaque bytes beside the numeric CommandId.
                // MessagePackSerializer.Serialize<T> writes no type name, so the id is the only
                // thing in the message that says which payload type those bytes hold. A new
                // command needs its own id and its own payload type, set together here.
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 234276661,
					CommandData = MessagePackSerializer.Serialize(new S.BattleResultsModule_RegisterResult()
					{ 
						battleResult =  battleResult,
						isPremium =  isPremium,
					})
				};

                // The second serialization turns the container itself into the byte array the
                // processor accepts; the payload bytes sit inside it as one binary field rather
                // than being re-encoded field by field.
                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                // Requesting object is only there because this command yields nothing the caller
                // uses; whatever comes back is dropped. The second argument is null here and in
                // every other method.
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Carries nothing but the premium flag, so any bonus size comes from the processor
            /// side and not from the caller.
            /// </summary>
            [SharedCommand("")]
			public static void GivePremiumAccountBonus(
				bool isPremium
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1214200239,
					CommandData = MessagePackSerializer.Serialize(new S.BattleResultsModule_GivePremiumAccountBonus()
					{ 
						isPremium =  isPremium,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Whatever list the processor returns, null or empty included, reaches the caller as
            /// the same reference; it is neither copied nor checked here.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> TryOpenPremiumChest(
				bool isPremium
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -656720877,
					CommandData = MessagePackSerializer.Serialize(new S.BattleResultsModule_TryOpenPremiumChest()
					{ 
						isPremium =  isPremium,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                // The generic argument fixes the result type, so the processor's answer is
                // returned already typed as the reward list.
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// No-argument command: the payload object is empty but still serialized, so
            /// CommandData holds a valid encoding of a payload with no fields instead of being left
            /// unset.
            /// </summary>
            [SharedCommand("")]
			public static void CleanResult(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 995583957,
					CommandData = MessagePackSerializer.Serialize(new S.BattleResultsModule_CleanResult()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class BonusModuleLogic
        {
            /// <summary>
            /// Calling this twice sends two separate commands; this layer keeps no flag that would
            /// stop a repeat request.
            /// </summary>
            [SharedCommand("")]
			public static void GiveBonusToPlayer(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 313204739,
					CommandData = MessagePackSerializer.Serialize(new S.BonusModuleLogic_GiveBonusToPlayer()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Car selection and unlocking; weapon selection also sits here, while weapon unlocking is
        /// in WeaponsModule further down.
        /// </summary>
        public class CarsModule
        {
            /// <summary>
            /// carId is sent as given; no lookup against known cars happens here, so an unknown or
            /// empty id reaches the processor unchanged.
            /// </summary>
            [SharedCommand("")]
			public static void SetActiveCar(
				string carId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 402261067,
					CommandData = MessagePackSerializer.Serialize(new S.CarsModule_SetActiveCar()
					{ 
						carId =  carId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Has its own id and payload type, separate from WeaponsModule.UnlockWeapon, so
            /// selecting and unlocking a weapon are two commands the caller issues independently.
            /// </summary>
            [SharedCommand("")]
			public static void SetActiveWeapon(
				string weaponId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1229499786,
					CommandData = MessagePackSerializer.Serialize(new S.CarsModule_SetActiveWeapon()
					{ 
						weaponId =  weaponId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Returns nothing, so the caller learns nothing from this call about whether the
            /// unlock happened and has to read state elsewhere afterwards.
            /// </summary>
            [SharedCommand("")]
			public static void UnlockCar(
				string carId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1779160073,
					CommandData = MessagePackSerializer.Serialize(new S.CarsModule_UnlockCar()
					{ 
						carId =  carId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Grants chests directly, either by id or by rarity, and returns the rewards they yield.
        /// </summary>
        public class ChestModule
        {
            /// <summary>
            /// Rewards come back in the return value on the same call, so a caller can show them
            /// right away without a separate query.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> GiveChestById(
				string chestId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 19103018,
					CommandData = MessagePackSerializer.Serialize(new S.ChestModule_GiveChestById()
					{ 
						chestId =  chestId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// Rarity travels as a raw int and out-of-range values are not rejected here. Example:
            /// GiveChestByRarity(3) puts chestRarity = 3 into the payload under CommandId
            /// 2097082761 and returns the reward list the processor hands back.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> GiveChestByRarity(
				int chestRarity
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 2097082761,
					CommandData = MessagePackSerializer.Serialize(new S.ChestModule_GiveChestByRarity()
					{ 
						chestRarity =  chestRarity,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Commands for chest slots addressed by slot index; AddChest, StartOpeningChest and the
        /// two open variants report back through their return value, while the ad, gift and debug
        /// calls return nothing.
        /// </summary>
        public class ChestSlotsModule
        {
            /// <summary>
            /// The processor's bool is returned directly; false reaches the caller unchanged, with
            /// no retry or logging here.
            /// </summary>
            [SharedCommand("")]
			public static bool AddChest(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -868424020,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_AddChest()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                // ExecuteCommand<bool> gives the answer already typed, so no cast or conversion is
                // needed on the way out.
                return CommandProcessor.ExecuteCommand<bool>(serializedCommand, null);
            }


            /// <summary>
            /// slotIndex is copied straight into the payload with no range check, so negative or
            /// too-large indexes are forwarded as they are.
            /// </summary>
            [SharedCommand("")]
			public static bool StartOpeningChest(
				int slotIndex
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1620688362,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_StartOpeningChest()
					{ 
						slotIndex =  slotIndex,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<bool>(serializedCommand, null);
            }


            /// <summary>
            /// Takes the same slotIndex and premium flag as the instant variant below but uses a
            /// different id and payload type, so the two are separate commands even though their
            /// arguments match.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> TryOpenChest(
				int slotIndex
				,bool isPremium
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1167031912,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_TryOpenChest()
					{ 
						slotIndex =  slotIndex,
						isPremium =  isPremium,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// The premium flag is supplied by the caller rather than read here, so passing the
            /// wrong flag changes what the processor is told; the reward list comes back as the
            /// result.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> TryInstantOpenAndGiveRewardsFromChest(
				int slotIndex
				,bool isPremium
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1318206679,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_TryInstantOpenAndGiveRewardsFromChest()
					{ 
						slotIndex =  slotIndex,
						isPremium =  isPremium,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// Nothing is returned, so the slot's new remaining time has to be read from state
            /// after the call.
            /// </summary>
            [SharedCommand("")]
			public static void ReduceTimeByAd(
				int slotIndex
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1510750099,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_ReduceTimeByAd()
					{ 
						slotIndex =  slotIndex,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Takes no slot index; the caller does not choose which slot receives the chest.
            /// </summary>
            [SharedCommand("")]
			public static void GiveAdsChest(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 681754100,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_GiveAdsChest()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// The free-form tag string is packed exactly like the player-facing commands, so
            /// nothing at this layer sets this debug command apart from them.
            /// </summary>
            [SharedCommand("")]
			public static void DebugOpenChestByTag(
				string tag
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 2056184350,
					CommandData = MessagePackSerializer.Serialize(new S.ChestSlotsModule_DebugOpenChestByTag()
					{ 
						tag =  tag,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Chest purchase by tag plus a debug reward grant.
        /// </summary>
        public class DesertWarsChestModule
        {
            /// <summary>
            /// Buying and receiving the rewards happen in one command: the returned list carries
            /// the contents, so there is no second call to collect them.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> BuyChestByTag(
				string chestTag
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1438882687,
					CommandData = MessagePackSerializer.Serialize(new S.DesertWarsChestModule_BuyChestByTag()
					{ 
						chestTag =  chestTag,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// Returns nothing, so whether the reward was granted is not visible from this call.
            /// </summary>
            [SharedCommand("")]
			public static void DebugGiveReward(
				string rewardId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -351923932,
					CommandData = MessagePackSerializer.Serialize(new S.DesertWarsChestModule_DebugGiveReward()
					{ 
						rewardId =  rewardId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Daily and ad-based grants: the two chest methods return reward lists, the two currency
        /// methods return nothing.
        /// </summary>
        public class FreeStuffModule
        {
            /// <summary>
            /// The daily and ad chest methods have identical signatures; only the CommandId and
            /// payload type tell them apart, so calling one in place of the other compiles without
            /// complaint but sends a different command.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> GiveDailyChestToPlayer(
				string chestTag
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 645718289,
					CommandData = MessagePackSerializer.Serialize(new S.FreeStuffModule_GiveDailyChestToPlayer()
					{ 
						chestTag =  chestTag,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> GiveAdsChestToPlayer(
				string chestTag
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1983522338,
					CommandData = MessagePackSerializer.Serialize(new S.FreeStuffModule_GiveAdsChestToPlayer()
					{ 
						chestTag =  chestTag,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// id is an opaque string passed through unchanged; what it refers to is settled on the
            /// processor side.
            /// </summary>
            [SharedCommand("")]
			public static void GiveDailyHardToPlayer(
				string id
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -655129641,
					CommandData = MessagePackSerializer.Serialize(new S.FreeStuffModule_GiveDailyHardToPlayer()
					{ 
						id =  id,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Same shape as the daily variant above but with its own id, so the two grants stay
            /// distinct commands.
            /// </summary>
            [SharedCommand("")]
			public static void GiveAdsHardToPlayer(
				string id
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1660287953,
					CommandData = MessagePackSerializer.Serialize(new S.FreeStuffModule_GiveAdsHardToPlayer()
					{ 
						id =  id,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Has its own TryOpenChest, distinct from ChestSlotsModule.TryOpenChest: no arguments, a
        /// different id and a different payload type.
        /// </summary>
        public class KingChestModule
        {
            /// <summary>
            /// No input beyond the command itself, so which chest opens and whether it can open is
            /// left to the processor; the caller only gets the reward list back.
            /// </summary>
            [SharedCommand("")]
			public static List<DraviBex.SharedLogic.Modules.ChestsRewardDef> TryOpenChest(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1569100049,
					CommandData = MessagePackSerializer.Serialize(new S.KingChestModule_TryOpenChest()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<List<DraviBex.SharedLogic.Modules.ChestsRewardDef>>(serializedCommand, null);
            }


            /// <summary>
            /// Empty payload; each call builds and sends a fresh command, so repeated calls are not
            /// merged.
            /// </summary>
            [SharedCommand("")]
			public static void DebugGetAllStars(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1170177928,
					CommandData = MessagePackSerializer.Serialize(new S.KingChestModule_DebugGetAllStars()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class DesertWarsLeaderboardModule
        {
            /// <summary>
            /// points is forwarded as given, zero and negative values included.
            /// </summary>
            [SharedCommand("")]
			public static void DebugSetHonorPoints(
				int points
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 331091440,
					CommandData = MessagePackSerializer.Serialize(new S.DesertWarsLeaderboardModule_DebugSetHonorPoints()
					{ 
						points =  points,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class DesertWarsQuestsModule
        {
            /// <summary>
            /// Empty payload, so the caller does not say which cooldown is affected.
            /// </summary>
            [SharedCommand("")]
			public static void DebugSkipCooldown(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -72571860,
					CommandData = MessagePackSerializer.Serialize(new S.DesertWarsQuestsModule_DebugSkipCooldown()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// amount is an int passed without bounds checks; a negative amount goes out unchanged.
            /// </summary>
            [SharedCommand("")]
			public static void GiveAdsReal(
				int amount
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -503275810,
					CommandData = MessagePackSerializer.Serialize(new S.DesertWarsQuestsModule_GiveAdsReal()
					{ 
						amount =  amount,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class ExperienceModule
        {
            /// <summary>
            /// level goes out as given; no clamp to a valid range is applied in this layer.
            /// </summary>
            [SharedCommand("")]
			public static void DebugSetLevel(
				int level
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1724868901,
					CommandData = MessagePackSerializer.Serialize(new S.ExperienceModule_DebugSetLevel()
					{ 
						level =  level,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Statistics counters: most methods take no arguments, so each call sends one command and
        /// sending it twice sends two.
        /// </summary>
        public class GameStatisticsModule
        {
            /// <summary>
            /// Nothing here batches or de-duplicates, so callers invoke it once per kill.
            /// </summary>
            [SharedCommand("")]
			public static void AddKill(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -2032899146,
					CommandData = MessagePackSerializer.Serialize(new S.GameStatisticsModule_AddKill()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Counterpart to AddKill with its own id and the same one-call-per-event use.
            /// </summary>
            [SharedCommand("")]
			public static void AddDeath(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 194373126,
					CommandData = MessagePackSerializer.Serialize(new S.GameStatisticsModule_AddDeath()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// distance is an int, so the caller has to convert any fractional distance before
            /// calling; large values are forwarded unchanged.
            /// </summary>
            [SharedCommand("")]
			public static void AddTravelledDistance(
				int distance
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1569198213,
					CommandData = MessagePackSerializer.Serialize(new S.GameStatisticsModule_AddTravelledDistance()
					{ 
						distance =  distance,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// No arguments; one call sends one increment request.
            /// </summary>
            [SharedCommand("")]
			public static void AddPlayedGames(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1172960345,
					CommandData = MessagePackSerializer.Serialize(new S.GameStatisticsModule_AddPlayedGames()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Carries no count at all, while SetSessionsCount below carries an explicit one; both
            /// use separate ids.
            /// </summary>
            [SharedCommand("")]
			public static void AddNewSession(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1642365557,
					CommandData = MessagePackSerializer.Serialize(new S.GameStatisticsModule_AddNewSession()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// count is sent as given, zero and negatives included.
            /// </summary>
            [SharedCommand("")]
			public static void SetSessionsCount(
				int count
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -92574074,
					CommandData = MessagePackSerializer.Serialize(new S.GameStatisticsModule_SetSessionsCount()
					{ 
						count =  count,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class LockerModule
        {
            /// <summary>
            /// lockerId is forwarded unchanged, and the call returns nothing about whether the
            /// unlock succeeded.
            /// </summary>
            [SharedCommand("")]
			public static void Unlock(
				string lockerId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -2047417023,
					CommandData = MessagePackSerializer.Serialize(new S.LockerModule_Unlock()
					{ 
						lockerId =  lockerId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class MessagesModule
        {
            /// <summary>
            /// fbId is the only payload field and is passed through as a string without any format
            /// check.
            /// </summary>
            [SharedCommand("")]
			public static void RegisterMessage(
				string fbId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1144706171,
					CommandData = MessagePackSerializer.Serialize(new S.MessagesModule_RegisterMessage()
					{ 
						fbId =  fbId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Currency commands: the two player-facing ones return a bool from the processor, the
        /// debug ones return nothing.
        /// </summary>
        public class MoneyModule
        {
            /// <summary>
            /// Both prices travel in one command, so a single call asks for both amounts at once.
            /// Example: TryToSpend(150, 0) sends priceIngame = 150 and priceReal = 0, and the bool
            /// the processor returns is handed back; there is no local balance check before
            /// sending.
            /// </summary>
            [SharedCommand("")]
			public static bool TryToSpend(
				int priceIngame
				,int priceReal
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1257142362,
					CommandData = MessagePackSerializer.Serialize(new S.MoneyModule_TryToSpend()
					{ 
						priceIngame =  priceIngame,
						priceReal =  priceReal,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                // The method itself does nothing more on false, so any reaction to a failed spend
                // is up to the caller.
                return CommandProcessor.ExecuteCommand<bool>(serializedCommand, null);
            }


            /// <summary>
            /// Only the amount to convert is sent; no rate is applied here and the bool result
            /// comes straight from the processor.
            /// </summary>
            [SharedCommand("")]
			public static bool ConvertHardToSoft(
				int toConvert
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1957550344,
					CommandData = MessagePackSerializer.Serialize(new S.MoneyModule_ConvertHardToSoft()
					{ 
						toConvert =  toConvert,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                return CommandProcessor.ExecuteCommand<bool>(serializedCommand, null);
            }


            /// <summary>
            /// Debug top-up; count is passed as is, including zero or negative values.
            /// </summary>
            [SharedCommand("")]
			public static void DebugAddSoft(
				int count
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1862611487,
					CommandData = MessagePackSerializer.Serialize(new S.MoneyModule_DebugAddSoft()
					{ 
						count =  count,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            [SharedCommand("")]
			public static void DebugAddHard(
				int count
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -513299317,
					CommandData = MessagePackSerializer.Serialize(new S.MoneyModule_DebugAddHard()
					{ 
						count =  count,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// A token id string and a count travel together in one payload, so both have to be
            /// known before calling.
            /// </summary>
            [SharedCommand("")]
			public static void DebugAddTokens(
				string id
				,int count
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1448584898,
					CommandData = MessagePackSerializer.Serialize(new S.MoneyModule_DebugAddTokens()
					{ 
						id =  id,
						count =  count,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Test commands grouped under their own class; they use the same two-stage packing as
        /// every other command.
        /// </summary>
        public class MyTestModuleLogic
        {
            [SharedCommand("")]
			public static void IncrementMoney(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1555876551,
					CommandData = MessagePackSerializer.Serialize(new S.MyTestModuleLogic_IncrementMoney()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Empty-payload command with its own id; it carries no data at all.
            /// </summary>
            [SharedCommand("")]
			public static void AnotherTestCommand(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1644153916,
					CommandData = MessagePackSerializer.Serialize(new S.MyTestModuleLogic_AnotherTestCommand()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// id is copied into the payload unchanged.
            /// </summary>
            [SharedCommand("")]
			public static void AddByDefinition(
				string id
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1424647763,
					CommandData = MessagePackSerializer.Serialize(new S.MyTestModuleLogic_AddByDefinition()
					{ 
						id =  id,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Not the same command as PlayerIdentity.SetPlayerName: the id, payload type and
            /// parameter name all differ, so which one a caller invokes decides which rule handles
            /// the name.
            /// </summary>
            [SharedCommand("")]
			public static void SetPlayerName(
				string newName
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1883073716,
					CommandData = MessagePackSerializer.Serialize(new S.MyTestModuleLogic_SetPlayerName()
					{ 
						newName =  newName,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// RemoveNotification takes no argument, so the caller does not pick which notification it
        /// removes.
        /// </summary>
        public class NotificationModule
        {
            /// <summary>
            /// The NotificationContainer is serialized into the payload during this call, so later
            /// edits to the same object by the caller are not part of the command.
            /// </summary>
            [SharedCommand("")]
			public static void AddNotification(
				S.NotificationContainer notification
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1365639986,
					CommandData = MessagePackSerializer.Serialize(new S.NotificationModule_AddNotification()
					{ 
						notification =  notification,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            [SharedCommand("")]
			public static void RemoveNotification(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1610553206,
					CommandData = MessagePackSerializer.Serialize(new S.NotificationModule_RemoveNotification()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class DesertWarsOffersModule
        {
            /// <summary>
            /// No arguments; the refresh is triggered by the call alone and nothing is returned.
            /// </summary>
            [SharedCommand("")]
			public static void UpdateOffers(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1675420876,
					CommandData = MessagePackSerializer.Serialize(new S.DesertWarsOffersModule_UpdateOffers()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class PlayerIdentity
        {
            /// <summary>
            /// timezone is an int forwarded unchanged; no conversion happens here.
            /// </summary>
            [SharedCommand("")]
			public static void SetTimeZone(
				int timezone
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1312145027,
					CommandData = MessagePackSerializer.Serialize(new S.PlayerIdentity_SetTimeZone()
					{ 
						timezone =  timezone,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// name passes through untouched: no trimming, length limit or filtering is applied in
            /// this layer.
            /// </summary>
            [SharedCommand("")]
			public static void SetPlayerName(
				string name
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1686338708,
					CommandData = MessagePackSerializer.Serialize(new S.PlayerIdentity_SetPlayerName()
					{ 
						name =  name,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// A separate command from SetPlayerName above, even though both take a single string
            /// called name.
            /// </summary>
            [SharedCommand("")]
			public static void SetSocialNetworkName(
				string name
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -427294511,
					CommandData = MessagePackSerializer.Serialize(new S.PlayerIdentity_SetSocialNetworkName()
					{ 
						name =  name,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class PremiumShopModule
        {
            /// <summary>
            /// skuId and the UnityPurchaseReceipt are packed together and the receipt is serialized
            /// at call time; this method only packs them and adds no data of its own.
            /// </summary>
            [SharedCommand("")]
			public static void ClaimItem(
				string skuId
				,S.UnityPurchaseReceipt receipt
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1201249400,
					CommandData = MessagePackSerializer.Serialize(new S.PremiumShopModule_ClaimItem()
					{ 
						skuId =  skuId,
						receipt =  receipt,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class PromoModule
        {
            /// <summary>
            /// Three strings, the code, a function name and a parameter, are sent side by side;
            /// this method does not parse or relate them, it only copies them into the payload.
            /// </summary>
            [SharedCommand("")]
			public static void UsePromo(
				string promocode
				,string function
				,string parameter
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1040763236,
					CommandData = MessagePackSerializer.Serialize(new S.PromoModule_UsePromo()
					{ 
						promocode =  promocode,
						function =  function,
						parameter =  parameter,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Buying, marking as owned and marking as spotted are separate commands; BuyProperty and
        /// SetPropertyAsOwned take the same propertyId argument but differ in id and payload type.
        /// </summary>
        public class PropertyModule
        {
            [SharedCommand("")]
			public static void BuyProperty(
				string propertyId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1031356253,
					CommandData = MessagePackSerializer.Serialize(new S.PropertyModule_BuyProperty()
					{ 
						propertyId =  propertyId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            [SharedCommand("")]
			public static void SetPropertyAsOwned(
				string propertyId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1022893558,
					CommandData = MessagePackSerializer.Serialize(new S.PropertyModule_SetPropertyAsOwned()
					{ 
						propertyId =  propertyId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Takes a generic id rather than propertyId; the value is forwarded without
            /// interpretation.
            /// </summary>
            [SharedCommand("")]
			public static void SetSpotted(
				string id
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 2100917234,
					CommandData = MessagePackSerializer.Serialize(new S.PropertyModule_SetSpotted()
					{ 
						id =  id,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class QuestEventsModule
        {
            /// <summary>
            /// Empty payload and no result, so the call only triggers the update.
            /// </summary>
            [SharedCommand("")]
			public static void UpdateEvent(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -628731018,
					CommandData = MessagePackSerializer.Serialize(new S.QuestEventsModule_UpdateEvent()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        /// <summary>
        /// Quest progress, rewards, rerolls and ad views, addressed by string ids or a quest type
        /// string.
        /// </summary>
        public class QuestModule
        {
            /// <summary>
            /// questType and increment go out together. Example: IncrementQuestByTypeSL("someType",
            /// 2) sends questType = "someType" and increment = 2; the method does not check that
            /// the type names a real quest.
            /// </summary>
            [SharedCommand("")]
			public static void IncrementQuestByTypeSL(
				string questType
				,int increment
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1393022317,
					CommandData = MessagePackSerializer.Serialize(new S.QuestModule_IncrementQuestByTypeSL()
					{ 
						questType =  questType,
						increment =  increment,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// By-id counterpart to the type-based increment; its field is named delta, not
            /// increment, and negative deltas are forwarded unchanged.
            /// </summary>
            [SharedCommand("")]
			public static void IncrementQuestById(
				string questId
				,int delta
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -804880763,
					CommandData = MessagePackSerializer.Serialize(new S.QuestModule_IncrementQuestById()
					{ 
						questId =  questId,
						delta =  delta,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// doubleRevenue is only a flag in the payload; any doubling happens on the processor
            /// side, not here.
            /// </summary>
            [SharedCommand("")]
			public static void GiveQuestRevenue(
				string questId
				,bool doubleRevenue
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1035387044,
					CommandData = MessagePackSerializer.Serialize(new S.QuestModule_GiveQuestRevenue()
					{ 
						questId =  questId,
						doubleRevenue =  doubleRevenue,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// questId is forwarded as is, and nothing comes back to say whether the reroll took
            /// place.
            /// </summary>
            [SharedCommand("")]
			public static void RerollQuest(
				string questId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1294315259,
					CommandData = MessagePackSerializer.Serialize(new S.QuestModule_RerollQuest()
					{ 
						questId =  questId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Its parameter is plainly id, unlike the questId of its neighbours; it is copied into
            /// the payload as is.
            /// </summary>
            [SharedCommand("")]
			public static void QuestWatchAds(
				string id
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1540732612,
					CommandData = MessagePackSerializer.Serialize(new S.QuestModule_QuestWatchAds()
					{ 
						id =  id,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class RateGameModule
        {
            /// <summary>
            /// One of two no-argument choices from the rate prompt, each its own command.
            /// </summary>
            [SharedCommand("")]
			public static void RateGameLater(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1345014553,
					CommandData = MessagePackSerializer.Serialize(new S.RateGameModule_RateGameLater()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Empty payload with its own id; repeated calls each send the command again.
            /// </summary>
            [SharedCommand("")]
			public static void NeverRateGame(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 795395110,
					CommandData = MessagePackSerializer.Serialize(new S.RateGameModule_NeverRateGame()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class TokenShopModule
        {
            /// <summary>
            /// slotId is an int forwarded without range checks; nothing is returned, so the
            /// purchase outcome has to be read from state afterwards.
            /// </summary>
            [SharedCommand("")]
			public static void BuyCardInSlot(
				int slotId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1547758449,
					CommandData = MessagePackSerializer.Serialize(new S.TokenShopModule_BuyCardInSlot()
					{ 
						slotId =  slotId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// RefreshShop and DebugRefreshShop have the same empty signature; only their ids and
            /// payload types differ.
            /// </summary>
            [SharedCommand("")]
			public static void RefreshShop(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -232673575,
					CommandData = MessagePackSerializer.Serialize(new S.TokenShopModule_RefreshShop()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            [SharedCommand("")]
			public static void DebugRefreshShop(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1097645237,
					CommandData = MessagePackSerializer.Serialize(new S.TokenShopModule_DebugRefreshShop()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Empty payload; the debug speed-up carries no amount, so the caller cannot say by how
            /// much.
            /// </summary>
            [SharedCommand("")]
			public static void DebugSpeedupRefresh(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 321697840,
					CommandData = MessagePackSerializer.Serialize(new S.TokenShopModule_DebugSpeedupRefresh()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class TutorialModule
        {
            /// <summary>
            /// Carries no step number, so the processor works out the next step from its own state;
            /// calling twice sends two commands.
            /// </summary>
            [SharedCommand("")]
			public static void NextStep(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 756608060,
					CommandData = MessagePackSerializer.Serialize(new S.TutorialModule_NextStep()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// The global TutorialStep value is copied into the payload as given; an out-of-range
            /// int cast to the enum would still compile and be sent.
            /// </summary>
            [SharedCommand("")]
			public static void SetStep(
				global::TutorialStep step
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1106822301,
					CommandData = MessagePackSerializer.Serialize(new S.TutorialModule_SetStep()
					{ 
						step =  step,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// No arguments; marking the mission finished is a separate command from stepping, so
            /// callers issue both when both apply.
            /// </summary>
            [SharedCommand("")]
			public static void SetTutorialMissionFinished(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1044629707,
					CommandData = MessagePackSerializer.Serialize(new S.TutorialModule_SetTutorialMissionFinished()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class UpgradesModule
        {
            /// <summary>
            /// upgradeInfo is a single string; any structure inside it is not parsed here, only
            /// forwarded.
            /// </summary>
            [SharedCommand("")]
			public static void BuyUpgrade(
				string upgradeInfo
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1873632470,
					CommandData = MessagePackSerializer.Serialize(new S.UpgradesModule_BuyUpgrade()
					{ 
						upgradeInfo =  upgradeInfo,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// No upgrade is named, so the processor decides which upgrade is sped up.
            /// </summary>
            [SharedCommand("")]
			public static void SpeedUpUpgrade(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1432991162,
					CommandData = MessagePackSerializer.Serialize(new S.UpgradesModule_SpeedUpUpgrade()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }


            /// <summary>
            /// Empty payload and no return value, so the caller cannot see from this call whether a
            /// ready upgrade was applied.
            /// </summary>
            [SharedCommand("")]
			public static void UseReadyUpgrade(
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = -1909697591,
					CommandData = MessagePackSerializer.Serialize(new S.UpgradesModule_UseReadyUpgrade()
					{ 
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }

        public class WeaponsModule
        {
            /// <summary>
            /// Unlocking lives here while choosing the active weapon is CarsModule.SetActiveWeapon;
            /// weaponId is forwarded unchanged.
            /// </summary>
            [SharedCommand("")]
			public static void UnlockWeapon(
				string weaponId
			)
            {
                CommandContainer commandContainer = new CommandContainer()
				{
					CommandId = 1868674639,
					CommandData = MessagePackSerializer.Serialize(new S.WeaponsModule_UnlockWeapon()
					{ 
						weaponId =  weaponId,
					})
				};

                byte[] serializedCommand = MessagePackSerializer.Serialize(commandContainer);
                CommandProcessor.ExecuteCommand<object>(serializedCommand, null);
            }
        }
    }
}
