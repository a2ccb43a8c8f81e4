// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
// No registry serves FarseerPhysics, so this folder holds the small part of it that the game uses.
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    /// <summary>
    /// Converts between display units (pixels) and simulation units (metres): 100 pixels to one
    /// metre.
    /// </summary>
    public static class ConvertUnits
    {
        private const float displayUnitsToSimUnitsRatio = 100f;

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits / displayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits / displayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToSimUnits(float x, float y)
        {
            return new Vector2(x, y) / displayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * displayUnitsToSimUnitsRatio;
        }
    }
}
