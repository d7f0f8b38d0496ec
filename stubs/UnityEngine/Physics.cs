// Stand-in for the engine's physics: no collision detection, gravity, drag or joint constraints.
// Forces become velocity and velocity becomes position each fixed step; a hinge's motor spins its
// own body. Contacts come from the host (Host.Touch, Host.Enter).
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyConstraints { None }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            velocity += mode == ForceMode.Force ? force * dt / mass
                : mode == ForceMode.Acceleration ? force * dt
                : mode == ForceMode.Impulse ? force / mass : force;
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }

        internal void Step(float dt)
        {
            foreach (var hinge in GetComponents<HingeJoint>())
            {
                if (!hinge.useMotor) continue;
                // The angular velocity is stored but never applied to the rotation. Only the
                // hinge's angle advances, whereas Unity turns the body.
                angularVelocity = hinge.axis.normalized * hinge.motor.targetVelocity * Mathf.Deg2Rad;
                hinge.angle += hinge.motor.targetVelocity * dt;
            }
            transform.position += velocity * dt;
        }
    }

    public struct JointMotor
    {
        public float targetVelocity;
        public float force;
    }

    public struct SoftJointLimit
    {
        public float limit;
    }

    public class Joint : Component { }

    public class HingeJoint : Joint
    {
        public bool useMotor;
        public JointMotor motor;
        public Vector3 axis = Vector3.right;
        public float angle { get; internal set; }
    }

    public class CharacterJoint : Joint
    {
        public SoftJointLimit highTwistLimit, lowTwistLimit, swing1Limit, swing2Limit;
    }

    public class SpringJoint : Joint { }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }
}
