/// <summary>
/// Tutorial stages in their order, from None through chests and upgrades to Finished.
/// </summary>
public enum TutorialStep
{
    None,
    CollectFirstChest,
    HaveFirstChest,
    OpenFirstChest,
    GoToConstructor,
    SwitchTabToUpgrade,
    CanUpgradeSniper,
    Contract,
    Finished
}
