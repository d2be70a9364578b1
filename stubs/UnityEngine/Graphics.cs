// Stands in for the Unity engine's rendering assets and components, as plain data holders (nothing is drawn).
namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector2[] uvInternal = new Vector2[0];

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];

        /// <summary>Like Unity, the getter hands out a copy.</summary>
        public Vector2[] uv {
            get => (Vector2[]) uvInternal.Clone ();
            set => uvInternal = (Vector2[]) value.Clone ();
        }

        public void RecalculateNormals () { }

        internal override Object CloneObject ()
        {
            var copy = (Mesh) base.CloneObject ();
            copy.vertices = (Vector3[]) vertices.Clone ();
            copy.triangles = (int[]) triangles.Clone ();
            return copy;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D (int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture (int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Frees the texture's memory on the graphics card; nothing is held here.</summary>
        public void Release () { }
    }

    /// <summary>A region of a texture.</summary>
    public class Sprite : Object
    {
        public Rect rect { get; internal set; }

        /// <summary>A sprite over the rect of the texture (the host makes placeholder art with it).</summary>
        public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }

    public class Material : Object
    {
        public void SetTexture (string propertyName, Texture texture) { }
    }

    public class TextMesh : Component { }
}
