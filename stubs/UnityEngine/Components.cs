// Stand-in for the Unity engine's built-in components and assets (Rigidbody, colliders, renderers, Material,
// Camera, ParticleSystem, TextAsset, AnimationCurve, CanvasGroup, UnityEngine.UI Image and Text): only the
// members that the game's scripts and the example call. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// Adds force divided by mass to the velocity at once, as Unity's ForceMode.Impulse would;
        /// Unity's default mode spreads the force over the physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass; }

        /// <summary>Bodies never sleep here.</summary>
        public void WakeUp() { }

        /// <summary>Gravity and velocity on the axes that the constraints leave free.</summary>
        internal void move(float deltaTime)
        {
            velocity += Physics.gravity * deltaTime;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            position += velocity * deltaTime;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        /// <summary>An axis-aligned box of the object's lossy scale around its position.</summary>
        public Bounds bounds { get { return Box.of(transform); } }
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
        public Bounds bounds { get { return Box.of(transform); } }
    }

    public class Renderer : Component
    {
        public Material material;
        public Bounds bounds { get { return Box.of(transform); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    static class Box
    {
        internal static Bounds of(Transform transform)
        {
            // Unlike Unity, which uses the collider's or mesh's own size and rotation, every box
            // here is the lossy scale centred on the position, axis-aligned whatever the rotation.
            var s = transform.lossyScale;
            return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        const float FieldOfView = 60;

        public static Camera main
        {
            // Picks the first enabled, active camera; Unity instead looks for the one tagged
            // MainCamera.
            get { return Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy); }
        }

        /// <summary>Perspective: x and y from 0 to 1 span the view at depth z in front of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            float halfHeight = viewport.z * (float) Math.Tan(FieldOfView * Math.PI / 360);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3((2 * viewport.x - 1) * halfWidth, (2 * viewport.y - 1) * halfHeight, viewport.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[particles] " + name + " plays at " + transform.position);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class AnimationCurve
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
