// Stand-in for the Unity engine (not the engine's code): renderers, materials, textures, sprites and
// particle systems hold the values that this project's effects set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat, Clamp }
    public enum ParticleSystemScalingMode { Hierarchy, Local }

    public class Texture : Object
    {
        public TextureWrapMode wrapMode;
    }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class AnimationCurve { }

    public class Material : Object
    {
        public int renderQueue;
        public Texture mainTexture;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        /// <summary>
        /// Unity's Material has no constructor without arguments and needs a shader or a material
        /// to copy.
        /// </summary>
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Vector2 mainTextureOffset
        {
            get => offsets.GetValueOrDefault("_MainTex");
            set => SetTextureOffset("_MainTex", value);
        }

        public Vector2 mainTextureScale => scales.GetValueOrDefault("_MainTex", new Vector2(1, 1));

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
    }

    public class Renderer : Component
    {
        Material m_Instance;
        public Material sharedMaterial;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;

        // On first use the renderer gets its own copy of sharedMaterial, as the engine does.
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    sharedMaterial = m_Instance;
                }
                return m_Instance;
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth = 1, endWidth = 1;
    }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule { scalingMode = ParticleSystemScalingMode.Local };

        public struct MainModule
        {
            public ParticleSystemScalingMode scalingMode;
        }
    }
}
