// Stand-in for the Unity engine: textures, materials, renderers, meshes and audio. Nothing is
// drawn or heard; the host prints their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
        public Color color = new Color(1, 1, 1, 1);
        public Shader shader;
        public Vector2 textureScale = new Vector2(1, 1);

        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// The property name is ignored and the one textureScale is set, where Unity keeps a scale
        /// for each texture property.
        /// </summary>
        public void SetTextureScale(string property, Vector2 scale) { textureScale = scale; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;

        public Material material
        {
            get { return shared ?? (shared = new Material(null)); }
            set { shared = value; }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        public readonly Vector3[] points = new Vector3[2];
        public float startWidth, endWidth;

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public sealed class GUITexture : Component
    {
        public Rect pixelInset;
    }

    public sealed class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        public bool mute;
        float endTime = -1;

        /// <summary>True for the clip's length after Play.</summary>
        public bool isPlaying { get { return Time.time < endTime; } }

        public void Play()
        {
            if (clip == null) return;
            endTime = Time.time + clip.length;
            Engine.Print(string.Format("sound {0} on {1} pitch {2:0.00}", clip.name, name, pitch));
        }
    }
}
