// A stand-in for the game's TaleWorlds assemblies, with just the members that Main.cs uses.
namespace TaleWorlds.Core
{
    public enum EquipmentIndex { None = -1, Weapon0, Weapon1, Weapon2, Weapon3, NumAllWeaponSlots }

    public enum WeaponClass { OneHandedSword, OneHandedPolearm, TwoHandedPolearm, LowGripPolearm }

    public class WeaponComponentData { public WeaponClass WeaponClass; }

    public class InformationMessage
    {
        public string Information;

        public InformationMessage(string information) => Information = information;
    }

    public static class InformationManager
    {
        /// <summary>
        /// Writes the text to standard output, unlike the game, which shows it in its on-screen
        /// message log.
        /// </summary>
        public static void DisplayMessage(InformationMessage message) => System.Console.WriteLine(message.Information);
    }
}

namespace TaleWorlds.MountAndBlade
{
    using TaleWorlds.Core;

    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnBeforeInitialModuleScreenSetAsRoot() { }
    }

    public enum OrderType { FireAtWill, HoldFire }

    public struct FiringOrder { public OrderType OrderType; }

    public class Formation { public FiringOrder FiringOrder; }

    public class Mission { public bool IsFieldBattle; }

    public struct MissionWeapon
    {
        public WeaponComponentData CurrentUsageItem;

        public MissionWeapon(WeaponClass weaponClass) => CurrentUsageItem = new WeaponComponentData { WeaponClass = weaponClass };

        public bool IsEmpty => CurrentUsageItem == null;
    }

    public class MissionEquipment
    {
        private readonly MissionWeapon[] weapons = new MissionWeapon[(int)EquipmentIndex.NumAllWeaponSlots];

        public MissionWeapon this[EquipmentIndex index]
        {
            get => weapons[(int)index];
            set => weapons[(int)index] = value;
        }
    }

    public class Agent
    {
        public enum WeaponWieldActionType { Instant }

        public Agent MountAgent;
        public Mission Mission;
        public Formation Formation;
        public MissionEquipment Equipment = new MissionEquipment();
        public MissionWeapon WieldedWeapon;

        /// <summary>
        /// Always true here, whereas the game's agent reports whether it is still alive and active.
        /// </summary>
        public bool IsActive() => true;

        public void TickAsAI(float dt) { }

        public void TryToWieldWeaponInSlot(EquipmentIndex slotIndex, WeaponWieldActionType type, bool isWieldedOnSpawn) => WieldedWeapon = Equipment[slotIndex];
    }
}
