/*
 * Keeps the averaged contact normal of an ongoing collision as a unit vector, or zero once contact
 * ends. It raises OnCollision each time that value is set, every stay callback included.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class CollisionChecker : MonoBehaviour
    {
        public event System.Action OnCollision;

        public Vector3 CollisionDirection { get; private set; }

        private void OnCollisionStay(Collision collision)
        {
            Vector3 direction = Vector3.zero;
            foreach (ContactPoint contact in collision.contacts)
                direction += contact.normal;
            // Opposite normals cancel out, and Normalize then gives zero.
            direction.Normalize();
            this.SetCollisionDirection(direction);
        }

        private void OnCollisionExit(Collision collision)
        {
            this.SetCollisionDirection(Vector3.zero);
        }

        private void SetCollisionDirection(Vector3 direction)
        {
            this.CollisionDirection = direction;
            this.OnCollision?.Invoke();
        }
    }
}
