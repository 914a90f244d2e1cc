// Stand-in for UnityEngine 2D physics (Physics2D, Collider2D, Box/Circle/CapsuleCollider2D, Rigidbody2D, LayerMask): axis-aligned boxes, gravity, resting on static ground with friction, OnTriggerEnter2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class PhysicsMaterial2D : Object { }

    /// <summary>A set of layers as bits; serialized as {"value": bits}.</summary>
    [Serializable]
    public struct LayerMask
    {
        public int value;

        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground", "Player", "Enemy", "EnemyWhenDie", "Item" };

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };

        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    /// <summary>A collider is the axis-aligned box around its shape, moved by its transform's position and sized by the absolute lossy scale.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        internal static readonly List<Collider2D> all = new List<Collider2D>();

        internal override void OnEngineAttach() { all.Add(this); Physics2D.Hook(); }
        internal override void OnEngineDetach() => all.Remove(this);

        internal bool Live => !destroyed && enabledValue && go.activeInHierarchy;

        /// <summary>Half the box's width and height at that absolute scale.</summary>
        internal abstract Vector2 HalfExtents(Vector2 scale);

        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            var scale = new Vector2(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            Vector2 half = HalfExtents(scale);
            min = center - half;
            max = center + half;
        }

        /// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var rb = t.gameObject.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfExtents(Vector2 scale) => new Vector2(size.x * scale.x, size.y * scale.y) * 0.5f;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);
        internal override Vector2 HalfExtents(Vector2 scale) => new Vector2(size.x * scale.x, size.y * scale.y) * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfExtents(Vector2 scale) { float r = radius * Math.Max(scale.x, scale.y); return new Vector2(r, r); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        Vector2 force;

        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();

        internal override void OnEngineAttach() { all.Add(this); Physics2D.Hook(); }
        internal override void OnEngineDetach() => all.Remove(this);

        /// <summary>Force: applied as acceleration over the next step; Impulse: changes the velocity at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        /// <summary>One step: gravity and forces, move, then rest on top of any static solid box it came down into, losing sideways speed to friction.</summary>
        internal void Step(float dt, List<Collider2D> live)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            var own = live.Where(c => !c.isTrigger && c.Body() == this).ToList();
            var before = own.Select(c => { c.Box(out var min, out _); return min.y; }).ToList();
            transform.position += (Vector3)(velocity * dt);
            float lift = 0;
            for (int i = 0; i < own.Count; i++)
            {
                own[i].Box(out var min, out var max);
                foreach (var g in live)
                {
                    if (g.isTrigger || g.Body() != null) continue;
                    g.Box(out var gmin, out var gmax);
                    if (min.x < gmax.x && gmin.x < max.x && before[i] >= gmax.y - 1e-4f && min.y < gmax.y)
                        lift = Math.Max(lift, gmax.y - min.y);
                }
            }
            if (lift > 0)
            {
                transform.position += new Vector3(0, lift, 0);
                if (velocity.y < 0) velocity = new Vector2(velocity.x, 0);
                // Friction of the default material (0.4) against the ground slows the sideways slide.
                velocity.x = Mathf.MoveTowards(velocity.x, 0, 0.4f * -Physics2D.gravity.y * gravityScale * dt);
            }
        }
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static bool hooked;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            StubEngine.AfterFixedStep += Step;
        }

        static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        /// <summary>The first collider (triggers too) on the mask's layers that the circle touches.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                c.Box(out var min, out var max);
                var nearest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
                if ((nearest - point).sqrMagnitude <= radius * radius) return c;
            }
            return null;
        }

        /// <summary>Every collider on the mask's layers that the box touches (the angle is not used: boxes stay axis-aligned).</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            Vector2 half = new Vector2(Math.Abs(size.x), Math.Abs(size.y)) * 0.5f;
            return LiveColliders().Where(c => InMask(c, layerMask) && Overlap(c, point - half, point + half)).ToArray();
        }

        static List<Collider2D> LiveColliders() => Collider2D.all.Where(c => c.Live).ToList();

        static bool Overlap(Collider2D c, Vector2 min, Vector2 max)
        {
            c.Box(out var cmin, out var cmax);
            return cmin.x <= max.x && min.x <= cmax.x && cmin.y <= max.y && min.y <= cmax.y;
        }

        static void Step(float dt)
        {
            foreach (var rb in Rigidbody2D.all.ToList())
                if (!rb.destroyed && rb.gameObject.activeInHierarchy) rb.Step(dt, LiveColliders());

            // Trigger pairs: a trigger and another object's collider (not of the same body) that touch now and did not last step.
            var live = LiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    var body = a.Body();
                    if (body != null && body == b.Body()) continue;
                    b.Box(out var min, out var max);
                    if (Overlap(a, min, max)) now.Add((a, b));
                }
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.Live || !b.Live) continue;
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }

        /// <summary>OnTriggerEnter2D(other) on every MonoBehaviour of the object, as Unity sends it (disabled ones too).</summary>
        static void Send(GameObject go, Collider2D other)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Messages.Send(mb, "OnTriggerEnter2D", other);
        }
    }
}
