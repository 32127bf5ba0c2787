using UnityEngine;

namespace Example
{
    /// <summary>The player rig of a scene: the player and what its scripts need from the scene.</summary>
    public static class Player
    {
        /// <summary>
        /// Makes the player (tag Player) at (x, y) with the scene objects its scripts use (HUD
        /// pieces, the camera); call it inside a scene build, after Game.Boot made the managers.
        /// </summary>
        public static GameObject Create(float x, float y) => null;
    }
}
