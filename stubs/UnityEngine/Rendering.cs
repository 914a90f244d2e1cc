// Stand-in for UnityEngine rendering and assets (Camera, Renderer, SpriteRenderer, MeshRenderer, LineRenderer, ParticleSystem, Light, Material, MaterialPropertyBlock, Sprite, AudioClip, TextAsset, AudioSource, CanvasGroup): nothing is drawn or played; they keep what they are set to.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => StubEngine.objects
            .Where(g => !g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic, aspect from Screen: (0,0) is the view's bottom left, (1,1) its top right; z is the distance in front.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            var local = new Vector3((position.x * 2 - 1) * w, (position.y * 2 - 1) * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Renderer : Component
    {
        Material mat;
        internal MaterialPropertyBlock block;

        /// <summary>The renderer's own material, made on first use as Unity instantiates it.</summary>
        public Material material => mat ??= new Material { name = name + " (Instance)" };

        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = properties?.Copy();
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class ParticleSystem : Component { }

    public class Light : Behaviour { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        internal readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public void SetColor(int nameID, Color value) => colors[nameID] = value;

        internal MaterialPropertyBlock Copy()
        {
            var b = new MaterialPropertyBlock();
            foreach (var kv in floats) b.floats[kv.Key] = kv.Value;
            foreach (var kv in colors) b.colors[kv.Key] = kv.Value;
            return b;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        readonly string content = "";
        public TextAsset() { }
        public TextAsset(string text) { content = text ?? ""; }
        public string text => content;
    }

    /// <summary>Plays nothing; keeps its clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
    }
}
