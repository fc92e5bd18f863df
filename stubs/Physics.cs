// Stand-in for Unity's camera, physics, animation and navigation components: a plain perspective
// camera, rays against sphere colliders, velocities moved by the frame loop, animator values kept
// by name, and an agent on flat, empty ground.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.Live<Camera>().Find(c => c.enabled);

        float TanY => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float TanX => TanY * Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * TanX, (2 * position.y / Screen.height - 1) * TanY, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>
        /// z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (local.z * TanX) + 1) * Screen.width / 2, (local.y / (local.z * TanY) + 1) * Screen.height / 2, local.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider the ray enters, or none.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (SphereCollider sphere in Engine.Live<SphereCollider>())
            {
                Vector3 offset = ray.origin - (sphere.transform.position + sphere.transform.rotation * sphere.center);
                float b = Vector3.Dot(offset, ray.direction);
                float discriminant = b * b - Vector3.Dot(offset, offset) + sphere.radius * sphere.radius;
                if (!sphere.enabled || discriminant < 0)
                    continue;
                float distance = -b - (float)Math.Sqrt(discriminant);
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = sphere;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out float value) ? value : 0;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        /// <summary>
        /// On flat ground with nothing in the way the path runs straight to the destination.
        /// </summary>
        public Vector3 nextPosition => destination;
    }
}
