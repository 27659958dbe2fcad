// Stand-in for Unity's UnityEngine.Vector3: a point or direction in space. Not Unity.
namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public void Normalize()
        {
            float magnitude = (float)System.Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
            this = magnitude > 1E-05f ? this / magnitude : Vector3.zero;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        /// <summary>
        /// Exact comparison here; Unity's == counts vectors within about 1e-5 of each other as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }
}
