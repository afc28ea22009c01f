// Stand-in for the Unity engine's components and assets that the scripts set and read. Nothing is
// drawn and there is no physics simulation: each keeps its values, and what a player would see or
// hear (a sound, an animation trigger, a push) is printed on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetColor(string property, Color color) => properties[property] = color;
        public Color GetColor(string property) => properties.TryGetValue(property, out object c) ? (Color)c : new Color(0, 0, 0, 0);
        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetTexture(string property, Texture texture) => properties[property] = texture;
        public Texture GetTexture(string property) => properties.TryGetValue(property, out object t) ? (Texture)t : null;
    }

    public class Light : Component { }

    public class Camera : Component
    {
        public Color backgroundColor;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public enum ForceMode { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionZ = 8,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>An impulse changes the velocity at once by force over mass.</summary>
        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            Console.WriteLine("push: " + name + (x == 0 && z == 0 ? " up " + y : " " + x + " " + y + " " + z));
            if (mode == ForceMode.Impulse) velocity = velocity + new Vector3(x, y, z) * (1f / mass);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class ParticleEmitter : Component
    {
        public Vector3 worldVelocity;
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) => Console.WriteLine("animation: " + name + " " + trigger);
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        public void Play() => Console.WriteLine("sound: " + name);
    }
}
