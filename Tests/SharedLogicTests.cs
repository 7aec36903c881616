using System;
using System.Linq;
using System.Reflection;
using DesertWars;
using DraviBex.ServerShared;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using Newtonsoft.Json;
using UnityDI;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class FreshPreferences
{
    /// <summary>A test run starts without the preferences that an earlier run kept.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Delete() => System.IO.File.Delete(UnityEngine.PlayerPrefs.FileName);
}

public class SharedLogicTests
{
    private DateTime _now = new DateTime(2026, 1, 1, 12, 0, 0);

    public SharedLogicTests() => Start();

    /// <summary>Starts the game with the paying services given (the test's own validator and store).</summary>
    private void Start(params object[] services)
    {
        ContainerHolder.Container = new Container();
        foreach (var service in services)
            ContainerHolder.Container.RegisterInstance(service.GetType(), service);
        new LevelInitializer().Init();
        M<CommandProcessor>().Clock = () => _now;
        typeof(SharedLogicCommand).GetField("_commandProcessor", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    private static T M<T>() => ContainerHolder.Container.Resolve<T>();

    private class PaidValidator : IapValidator
    {
        public override IapValidateResult Validate(S.UnityPurchaseReceipt receipt) =>
            new IapValidateResult { IsValid = true, TransactionId = receipt.TransactionID };
    }

    /// <summary>A store that completes every purchase, with a receipt of its own transaction.</summary>
    private class PayingStore : StoreController
    {
        public override bool InitiatePurchase(string id)
        {
            Complete(id, JsonConvert.SerializeObject(new S.UnityPurchaseReceipt { Store = "test", TransactionID = "t-" + id, Payload = "p" }));
            return true;
        }
    }

    [Fact]
    public void RegisterResult_VictoryGivesMoneyExperienceChestAndQuestProgress()
    {
        SharedLogicCommand.BattleResultsModule.RegisterResult(new S.BattleResult { Victory = true, Destroyed = 4 }, false);

        Assert.True(M<MoneyModule>().Ingame > 0);
        Assert.Equal(1, M<ExperienceModule>().Experience);
        Assert.False(M<ChestSlotsModule>().SlotIsEmpty(0));
        Assert.Equal(1, M<KingChestModule>().Stars);
        Assert.Equal(1, M<QuestModule>().QuestStates().Single(q => q.Id == "battle_victory_1").Completed);
    }

    [Fact]
    public void RegisterResult_PremiumVictoryPaysTheShownPremiumRevenue()
    {
        M<PremiumModule>().State.PremiumEndTimestamp = _now.AddDays(1).Ticks;
        SharedLogicCommand.BattleResultsModule.RegisterResult(new S.BattleResult { Victory = true }, true);

        var results = M<BattleResultsModule>();
        Assert.Equal(results.GetBattleRevenueIngame(true), M<MoneyModule>().Ingame);
        Assert.Equal(results.GetBattleRevenueReal(), M<MoneyModule>().Real);
    }

    [Fact]
    public void GiveBonusToPlayer_RespectsCooldown()
    {
        var money = M<MoneyModule>();
        SharedLogicCommand.BonusModuleLogic.GiveBonusToPlayer();
        Assert.Equal(BonusModuleLogic.BonusAmount, money.Ingame);

        _now = _now.AddMinutes(1);
        SharedLogicCommand.BonusModuleLogic.GiveBonusToPlayer();
        Assert.Equal(BonusModuleLogic.BonusAmount, money.Ingame);

        _now = _now.AddMinutes(3);
        SharedLogicCommand.BonusModuleLogic.GiveBonusToPlayer();
        Assert.Equal(2 * BonusModuleLogic.BonusAmount, money.Ingame);
    }

    [Fact]
    public void TryToSpend_RefusesWhatThePlayerCannotPay()
    {
        var money = M<MoneyModule>();
        money.AddIngame(50);
        Assert.False(SharedLogicCommand.MoneyModule.TryToSpend(60, 0));
        Assert.True(SharedLogicCommand.MoneyModule.TryToSpend(30, 0));
        Assert.Equal(20, money.Ingame);
    }

    [Fact]
    public void UsePromo_GivesItsBonusOnce()
    {
        SharedLogicCommand.PromoModule.UsePromo("GIFT", "add_hard", "15");
        SharedLogicCommand.PromoModule.UsePromo("GIFT", "add_hard", "15");
        Assert.Equal(15, M<MoneyModule>().Real);
    }

    [Fact]
    public void KingChest_OpensOnlyWithAllStars()
    {
        Assert.Null(SharedLogicCommand.KingChestModule.TryOpenChest());
        M<KingChestModule>().State.Stars = KingChestModule.MaxStars;
        Assert.Equal(3, SharedLogicCommand.KingChestModule.TryOpenChest().Count);
        Assert.Equal(0, M<KingChestModule>().Stars);

        // After the first lap every order is one-time: the crown chest is given.
        foreach (var order in M<System.Collections.Generic.List<KingChestOrderDef>>())
            order.IsOneTime = true;
        M<KingChestModule>().State.Stars = KingChestModule.MaxStars;
        var open = System.Threading.Tasks.Task.Run(() => SharedLogicCommand.KingChestModule.TryOpenChest());
        Assert.True(open.Wait(TimeSpan.FromSeconds(5)));
        Assert.Equal(3, open.Result.Count);
    }

    [Fact]
    public void FreeStuff_DailyChestOncePerDay()
    {
        Assert.Equal(2, SharedLogicCommand.FreeStuffModule.GiveDailyChestToPlayer("chest_wood").Count);
        Assert.Null(SharedLogicCommand.FreeStuffModule.GiveDailyChestToPlayer("chest_wood"));
        _now = _now.AddDays(1);
        Assert.NotNull(SharedLogicCommand.FreeStuffModule.GiveDailyChestToPlayer("chest_wood"));
    }

    [Fact]
    public void AdRewards_CreditCrystalsOnlyForAQuestsCrystalRewardAndOnceACooldown()
    {
        var money = M<MoneyModule>();
        // The double of a coin reward (soft_100) is no crystal reward; that of hard_5 is.
        SharedLogicCommand.DesertWarsQuestsModule.GiveAdsReal(100);
        SharedLogicCommand.DesertWarsQuestsModule.GiveAdsReal(5);
        Assert.Equal(5, money.Real);

        SharedLogicCommand.FreeStuffModule.GiveAdsHardToPlayer("hard_free");
        SharedLogicCommand.FreeStuffModule.GiveAdsHardToPlayer("hard_free");
        Assert.Equal(15, money.Real);
        _now = _now.AddHours(4);
        SharedLogicCommand.FreeStuffModule.GiveAdsHardToPlayer("hard_free");
        Assert.Equal(25, money.Real);
    }

    [Fact]
    public void Quest_CompletedGivesRevenueAndMovesToNextLevel()
    {
        SharedLogicCommand.QuestModule.IncrementQuestById("achievement_kills_1", 30);
        SharedLogicCommand.QuestModule.GiveQuestRevenue("achievement_kills_1", true);

        Assert.Equal(10, M<MoneyModule>().Real);
        var next = M<QuestModule>().QuestStates().Single(q => q.Id == "achievement_kills_2");
        Assert.Equal(5, next.Completed);
    }

    [Fact]
    public void PremiumShop_ClaimsAPaidReceiptOnce()
    {
        var receipt = new S.UnityPurchaseReceipt { Store = "test", TransactionID = "t1", Payload = "p" };
        SharedLogicCommand.PremiumShopModule.ClaimItem("hard_pack_1", receipt);
        Assert.Equal(0, M<MoneyModule>().Real);

        Start(new PaidValidator());
        SharedLogicCommand.PremiumShopModule.ClaimItem("hard_pack_1", receipt);
        SharedLogicCommand.PremiumShopModule.ClaimItem("hard_pack_1", receipt);
        Assert.Equal(100, M<MoneyModule>().Real);
    }

    [Fact]
    public void Purchaser_ClaimsEachPurchaseTheStoreCompletes()
    {
        Start(new PaidValidator(), new PayingStore());
        var purchaser = M<DesertWarsPurchaser>();

        purchaser.BuyProductID("hard_pack_1");
        purchaser.BuyProductID("premium_week");

        Assert.Equal(100, M<MoneyModule>().Real);
        Assert.Equal(_now.AddDays(7), M<PremiumModule>().PremiumEnd);
        Assert.True(purchaser.IsAnySubscriptionActive());
    }

    [Fact]
    public void DebugCommands_RunInADevelopmentBuildOnly()
    {
        SharedLogicCommand.MoneyModule.DebugAddSoft(100);
        SharedLogicCommand.DesertWarsLeaderboardModule.DebugSetHonorPoints(500);
        Assert.Equal(0, M<MoneyModule>().Ingame);
        Assert.Equal(0, M<DesertWarsLeaderboardModule>().HonorPoints);

        UnityEngine.Debug.isDebugBuild = true;
        Start();
        UnityEngine.Debug.isDebugBuild = false;
        SharedLogicCommand.MoneyModule.DebugAddSoft(100);
        Assert.Equal(100, M<MoneyModule>().Ingame);
    }

    [Fact]
    public void TokenShop_RefreshesDailyAndSellsEachSlotOnce()
    {
        var shop = M<TokenShopModule>();
        SharedLogicCommand.TokenShopModule.RefreshShop();
        var first = shop.GetItemInSlot(0).ItemDefId;
        M<MoneyModule>().AddIngame(1000);
        M<MoneyModule>().AddReal(100);
        SharedLogicCommand.TokenShopModule.BuyCardInSlot(0);
        SharedLogicCommand.TokenShopModule.BuyCardInSlot(0);

        var def = M<DesertWars.DefinitionsContainer>().Defs.TokenShopItemDefDict[first];
        Assert.Equal(def.Amount, M<MoneyModule>().Tokens(def.ItemId));
        Assert.False(shop.CanRefresh(_now.AddHours(23)));
        Assert.True(shop.CanRefresh(_now.AddDays(1)));
    }

    [Fact]
    public void Upgrade_BoughtWithTokensAppliesWhenReady()
    {
        var money = M<MoneyModule>();
        money.AddTokens("Sedan", 20);
        money.AddIngame(200);
        SharedLogicCommand.UpgradesModule.BuyUpgrade("Sedan_1");
        SharedLogicCommand.UpgradesModule.UseReadyUpgrade();
        Assert.Equal(0, M<CarsModule>().CurrentCarUpgrade.Level);

        _now = _now.AddMinutes(10);
        SharedLogicCommand.UpgradesModule.UseReadyUpgrade();
        Assert.Equal(1, M<CarsModule>().CurrentCarUpgrade.Level);
        Assert.Equal(0, money.Ingame);
        Assert.Equal(0, money.Tokens("Sedan"));
    }

    [Fact]
    public void ChestSlot_OpensAfterItsOpenTime()
    {
        Assert.True(SharedLogicCommand.ChestSlotsModule.AddChest());
        Assert.True(SharedLogicCommand.ChestSlotsModule.StartOpeningChest(0));
        Assert.Null(SharedLogicCommand.ChestSlotsModule.TryOpenChest(0, false));
        _now = _now.AddMinutes(10);
        Assert.Equal(2, SharedLogicCommand.ChestSlotsModule.TryOpenChest(0, false).Count);
        Assert.True(M<ChestSlotsModule>().SlotIsEmpty(0));
    }
}
