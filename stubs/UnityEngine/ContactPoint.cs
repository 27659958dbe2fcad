// Stand-in for Unity's UnityEngine.ContactPoint: one contact of a collision. Not Unity.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public ContactPoint(Vector3 normal)
        {
            this.normal = normal;
        }

        public Vector3 normal { get; }
    }
}
