// Stand-in for Unity's UnityEngine.Collision: the contacts of a collision, as the physics engine
// reports them. Not Unity.
namespace UnityEngine
{
    public class Collision
    {
        public Collision(params ContactPoint[] contacts)
        {
            this.contacts = contacts;
        }

        public ContactPoint[] contacts { get; }
    }
}
