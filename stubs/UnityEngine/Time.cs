// Stand-in for Unity's UnityEngine.Time: the length of a frame, set by the host. Not Unity.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; set; } = 0.02f;
    }
}
