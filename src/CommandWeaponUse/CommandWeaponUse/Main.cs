/*
 * After every AI tick, makes a mounted agent in a field battle whose formation is ordered to hold
 * fire switch to the first polearm in its weapon slots, unless it already wields a polearm. Main
 * applies every Harmony patch in the assembly when the module loads and shows a chat message.
 * Patch_Tick is the postfix that performs the switch.
 */
using HarmonyLib;
using TaleWorlds.MountAndBlade;
using TaleWorlds.Core;

namespace CommandWeaponUse
{
    public class Main : MBSubModuleBase
    {
        protected override void OnBeforeInitialModuleScreenSetAsRoot()
        {
            base.OnBeforeInitialModuleScreenSetAsRoot();
            // PatchAll finds the HarmonyPatch classes in this assembly, so Patch_Tick takes effect
            // from this call on.
            new Harmony("ALVETEC.CommandWeaponUse").PatchAll();

            TaleWorlds.Core.InformationManager.DisplayMessage(new InformationMessage("Horsemen should use polearm installed."));
        }
    }

    [HarmonyPatch(typeof(Agent), "TickAsAI")]
    internal class Patch_Tick
    {
        public static void Postfix(ref Agent __instance)
        {
            if (__instance.IsActive())
            {
                if (__instance.MountAgent != null)
                {
                    if (__instance.Mission.IsFieldBattle)
                    {
                        // With no formation the left side is null, which never equals HoldFire, so
                        // such agents are skipped.
                        if (__instance.Formation?.FiringOrder.OrderType == TaleWorlds.MountAndBlade.OrderType.HoldFire)
                        {
                            bool hasSpear = false;
                            EquipmentIndex spearIndex = EquipmentIndex.None;

                            // The scan stops at the first polearm found, so with polearms in slots
                            // 1 and 3, slot 1 is chosen.
                            for (EquipmentIndex i = EquipmentIndex.Weapon0; i < EquipmentIndex.NumAllWeaponSlots; i++)
                            {

                                MissionWeapon wpn = __instance.Equipment[i];
                                if (!wpn.IsEmpty)
                                {
                                    WeaponClass wc = wpn.CurrentUsageItem.WeaponClass;
                                    if (!(wc == WeaponClass.OneHandedPolearm || wc == WeaponClass.TwoHandedPolearm || wc == WeaponClass.LowGripPolearm))
                                    {
                                    }
                                    else
                                    {
                                        hasSpear = true;
                                        spearIndex = i;
                                        break;
                                    }
                                }
                            }
                            
                            if (hasSpear)
                            {
                                // An agent with empty hands is left alone; only one holding a
                                // non-polearm is switched.
                                if (!__instance.WieldedWeapon.IsEmpty)
                                {
                                    WeaponClass wc = __instance.WieldedWeapon.CurrentUsageItem.WeaponClass;
                                    if (!(wc == WeaponClass.OneHandedPolearm || wc == WeaponClass.TwoHandedPolearm || wc == WeaponClass.LowGripPolearm))
                                    {                                    
                                        if (!__instance.Equipment[spearIndex].IsEmpty)
                                        {
                                            // Once the polearm is wielded, later ticks fail the
                                            // polearm check above, so the switch happens once
                                            // rather than on every tick.
                                            __instance.TryToWieldWeaponInSlot(spearIndex, Agent.WeaponWieldActionType.Instant, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
    }
}
