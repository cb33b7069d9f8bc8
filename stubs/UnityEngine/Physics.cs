// Stand-in for the Unity engine (not rebuilt): the little physics that the scripts call. Bodies
// with a velocity that forces change and that moves them each frame, colliders found by distance,
// and a camera ray that hits the board. Nothing falls or collides by itself: the host sends the
// collision and trigger messages.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        // A continuous force on a body of mass 1, over one frame.
        public void AddForce(float x, float y, float z)
        {
            velocity += new Vector3(x, y, z) * Time.deltaTime;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            var away = transform.position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
            float distance = away.magnitude;
            if (distance <= explosionRadius)
            {
                var push = away.normalized * (explosionForce * (1 - distance / explosionRadius));
                AddForce(push.x, push.y, push.z);
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; }

        public Collision(Collider collider)
        {
            this.collider = collider;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        static Collider[] Colliders()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => (c.transform.position - position).magnitude <= radius)
                .OrderBy(c => (c.transform.position - position).magnitude).ToArray();
        }

        // The fixed colliders (no body, no trigger) are taken as flat surfaces at their height.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            foreach (var c in Colliders().Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null))
            {
                float distance = (c.transform.position.y - ray.origin.y) / ray.direction.y;
                if (distance > 0 && distance <= nearest)
                {
                    nearest = distance;
                    hit = new RaycastHit { point = ray.origin + ray.direction * distance, collider = c };
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Looking 45 degrees down the board, the screen's centre straight ahead of that.
        public Ray ScreenPointToRay(Vector3 position)
        {
            var direction = new Vector3((position.x - Screen.width / 2f) / Screen.height, (position.y - Screen.height / 2f) / Screen.height - 1, 1);
            return new Ray { origin = transform.position, direction = direction.normalized };
        }
    }
}
