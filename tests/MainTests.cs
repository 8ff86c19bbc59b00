/*
 * Runs xUnit tests on the module as a file-based app. The static constructor runs once, before any
 * test, and does two things: it captures console output and runs the load hook. One test looks for
 * the load message in that output. A theory ticks a mounted horseman in a field battle and checks
 * which weapon he holds afterward.
 */
#:package xunit.v3@3.2.2
#:project ../src/CommandWeaponUse/CommandWeaponUse
#:property PublishAot=false
using CommandWeaponUse;
using System.Reflection;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using Xunit;
using static TaleWorlds.Core.WeaponClass;
using static TaleWorlds.MountAndBlade.OrderType;

public class ModuleTests
{
    static readonly StringWriter Output = new();

    static ModuleTests()
    {
        // Capture the console before invoking the hook, otherwise the load message goes to the
        // real console and LoadingShowsTheMessage fails.
        Console.SetOut(Output);
        typeof(Main).GetMethod("OnBeforeInitialModuleScreenSetAsRoot", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(new Main(), null);
    }

    [Fact]
    public void LoadingShowsTheMessage()
    {
        Assert.Contains("Horsemen should use polearm installed.", Output.ToString());
    }

    /// <summary>
    /// With HoldFire and a sword in hand he should end with the low-grip polearm from Weapon1, not
    /// the two-handed one in Weapon2; with FireAtWill he keeps the sword, and a polearm already in
    /// hand stays.
    /// </summary>
    [Theory]
    [InlineData(HoldFire, OneHandedSword, LowGripPolearm)]
    [InlineData(FireAtWill, OneHandedSword, OneHandedSword)]
    [InlineData(HoldFire, TwoHandedPolearm, TwoHandedPolearm)]
    public void HorsemanOnHoldFireTakesUpHisFirstPolearm(OrderType order, WeaponClass inHand, WeaponClass expected)
    {
        var horseman = new Agent
        {
            MountAgent = new(),
            Mission = new() { IsFieldBattle = true },
            Formation = new() { FiringOrder = new() { OrderType = order } },
            WieldedWeapon = new(inHand)
        };
        horseman.Equipment[EquipmentIndex.Weapon0] = horseman.WieldedWeapon;
        horseman.Equipment[EquipmentIndex.Weapon1] = new(LowGripPolearm);
        horseman.Equipment[EquipmentIndex.Weapon2] = new(TwoHandedPolearm);
        horseman.TickAsAI(0.1f);
        Assert.Equal(expected, horseman.WieldedWeapon.CurrentUsageItem.WeaponClass);
    }
}
