// Stand-in for Unity's 2D physics (Collider2D, BoxCollider2D, Rigidbody2D, Physics2D): 1x1 box
// colliders at their object's position, the one added last on top; forces only add to a velocity.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal bool Contains(Vector2 p) =>
            System.Math.Abs(p.x - transform.position.x) <= 0.5f && System.Math.Abs(p.y - transform.position.y) <= 0.5f;
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static System.Collections.Generic.IEnumerable<Collider2D> Colliders() =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);

        public static Collider2D OverlapPoint(Vector2 point) => Colliders().LastOrDefault(c => c.Contains(point));

        /// <summary>With a zero direction this is the same lookup as OverlapPoint.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = OverlapPoint(origin) };

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => ((Vector3)point - c.transform.position).magnitude <= radius).ToArray();
    }
}
