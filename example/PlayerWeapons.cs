using UnityEngine;

namespace Example
{
    /// <summary>The player's weapons (one of each type shoot.cs knows) and the impact grenade.</summary>
    public static class PlayerWeapons
    {
        public static Weapons[] All() => new Weapons[0];

        public static GameObject ImpactGrenade => null;
    }
}
