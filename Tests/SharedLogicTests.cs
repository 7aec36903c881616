using System;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using UnityDI;
using Xunit;

public class SharedLogicTests
{
    private DateTime _now = new DateTime(2026, 1, 1);
    private readonly MoneyModule _money = new MoneyModule();

    private T Setup<T>(T module) where T : ISharedLogicModule
    {
        var container = new Container();
        container.RegisterInstance(_money);
        container.RegisterInstance(module);
        container.BuildUp(module);
        container.RegisterInstance(new CommandProcessor(new ISharedLogicModule[] { _money, module }) { Clock = () => _now });
        ContainerHolder.Container = container;
        typeof(SharedLogicCommand).GetField("_commandProcessor", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        return module;
    }

    [Fact]
    public void GiveBonusToPlayer_RespectsCooldown()
    {
        Setup(new BonusModuleLogic());
        SharedLogicCommand.BonusModuleLogic.GiveBonusToPlayer();
        Assert.Equal(BonusModuleLogic.BonusAmount, _money.Ingame);

        _now = _now.AddMinutes(1);
        SharedLogicCommand.BonusModuleLogic.GiveBonusToPlayer();
        Assert.Equal(BonusModuleLogic.BonusAmount, _money.Ingame);

        _now = _now.AddMinutes(3);
        SharedLogicCommand.BonusModuleLogic.GiveBonusToPlayer();
        Assert.Equal(2 * BonusModuleLogic.BonusAmount, _money.Ingame);
    }

    [Fact]
    public void TryToSpend_RefusesWhatThePlayerCannotPay()
    {
        Setup(new BonusModuleLogic());
        _money.AddIngame(50);
        Assert.False(SharedLogicCommand.MoneyModule.TryToSpend(60, 0));
        Assert.True(SharedLogicCommand.MoneyModule.TryToSpend(30, 0));
        Assert.Equal(20, _money.Ingame);
    }
}
