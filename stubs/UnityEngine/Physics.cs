// Stand-in for Unity's physics, not rebuilt: a rigidbody moves its object by its velocity each fixed step,
// a wheel turns as fast as its body rolls forward, and nothing is hit by a ray.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }
        public float maxAngularVelocity { get; set; } = 7;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.1f;
        public float steerAngle { get; set; }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }

        public float rpm
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body) return t.InverseTransformDirection(body.velocity).z / (2 * (float)Math.PI * radius) * 60;
                }
                return 0;
            }
        }

        /// <summary>
        /// In this stub a wheel never touches ground, so hit stays default, while Unity fills hit
        /// and returns true whenever the wheel is in contact with a collider.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default(WheelHit);
            return false;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float force, forwardSlip, sidewaysSlip;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Transform transform { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Bike" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public struct ContactPoint
    {
        public Collider thisCollider { get; }
        public Collider otherCollider { get; }
        public ContactPoint(Collider thisCollider, Collider otherCollider) { this.thisCollider = thisCollider; this.otherCollider = otherCollider; }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
        public Collision(GameObject other, Vector3 relativeVelocity, params ContactPoint[] contacts)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }
    }
}
