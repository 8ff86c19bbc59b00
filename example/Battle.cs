/*
 * Runs as a file-based program: it calls the module's load hook through reflection, ticks a
 * mounted agent in a field battle whose formation holds fire, and prints the class of the weapon
 * the agent then wields.
 */
#:project ../src/CommandWeaponUse/CommandWeaponUse
#:property PublishAot=false
// Does the game's part: loads the module and ticks a horseman.
using CommandWeaponUse;
using System.Reflection;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

// The hook is not public, so it is found with the NonPublic and Instance flags and invoked on a
// fresh Main.
typeof(Main).GetMethod("OnBeforeInitialModuleScreenSetAsRoot", BindingFlags.NonPublic | BindingFlags.Instance)!
    .Invoke(new Main(), null);

var horseman = new Agent
{
    MountAgent = new(),
    Mission = new() { IsFieldBattle = true },
    Formation = new() { FiringOrder = new() { OrderType = OrderType.HoldFire } },
    WieldedWeapon = new(WeaponClass.OneHandedSword)
};
horseman.Equipment[EquipmentIndex.Weapon0] = horseman.WieldedWeapon;
horseman.Equipment[EquipmentIndex.Weapon1] = new(WeaponClass.TwoHandedPolearm);
horseman.TickAsAI(0.1f);
Console.WriteLine("The horseman wields " + horseman.WieldedWeapon.CurrentUsageItem.WeaponClass);
