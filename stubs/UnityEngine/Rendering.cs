// Part of the Unity engine stand-in: cameras, renderers, materials, textures, sprites, text meshes and particles (plain stand-ins: they keep state and draw nothing).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }
    }

    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Materials;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials != null && m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        // A renderer without a material gets a blank one, so material.color can always be set.
        public Material material
        {
            get
            {
                if (sharedMaterial == null) sharedMaterial = new Material((Shader)null);
                // The shared material itself is returned, unlike Unity, which gives the renderer
                // its own copy on first use, so a color set here reaches every renderer that
                // shares this material.
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class Shader : Object
    {
        private Shader() { }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        private Material() { }
        public Material(Shader shader) { }
    }

    public class Texture : Object
    {
        protected Texture() { }
    }

    public sealed class Texture2D : Texture
    {
        private Texture2D() { }
        public Texture2D(int width, int height) { }
    }

    public sealed class RenderTexture : Texture
    {
        private RenderTexture() { }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored here, unlike Unity, which uses them to set the sprite's
            // area and pivot.
            return new Sprite { name = texture != null ? texture.name : "" };
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public sealed class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
    }

    public static class GL
    {
        public static void SetRevertBackfacing(bool revertBackFaces) { }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
