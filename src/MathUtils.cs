/*
 * Maps a value linearly from one range onto another, clamped to the target range.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public static class MathUtils
    {
        public static float Scale(float value, float min, float max, float scaledMin, float scaledMax)
        {
            // Scale(5, 0, 10, 100, 200): (5 - 0) / (10 - 0) = 0.5, giving 150; a value of 15
            // clamps to 1 and gives 200.
            return scaledMin + (scaledMax - scaledMin) * Mathf.Clamp01((value - min) / (max - min));
        }
    }
}
