/*
 * Shows one sprite from a texture atlas on a quad by rewriting the UVs of a private mesh copy.
 * Each public Render method asks BlockTextures for a sprite, chosen by block data, power, pin or
 * extra-sprite type, and passes it to RenderSprite, which clones SourceMesh on first use and maps
 * the mesh's four UV corners onto the sprite's pixel rect. GetMeshUVs reads back the corners set
 * by the last render.
 */
using UnityEngine;
using Renrebex.ColorSwitch.UI;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic.Block
{
    [ExecuteInEditMode]
    public class BlockRenderer : Renrebex.Logic.BucketUpdateBehaviour
    {
        [SerializeField] private Mesh SourceMesh;
        [SerializeField] private MeshFilter MeshFilter;
        [SerializeField] public MeshRenderer MeshRenderer;
        [SerializeField] private BlockTextures BlockTextures;

        private Mesh Mesh;
        private BlockType LastBlockType;
        private ExtraSpriteType LastExtraSpriteType;
        private ColorType LastColorType;
        private int LastPin = 0;
        private int LastPower;
        private bool LastGlow = false;

        /// <summary>
        /// Uses the runtime type's name, so a subclass reports its own name without overriding.
        /// </summary>
        public virtual string Tag => GetType().Name;

        /// <summary>
        /// The glow flag goes both to sprite lookup and to RenderSprite, so the UVs are scaled by
        /// the matching glow texture.
        /// </summary>
        public void RenderBlock(BlockData blockData, bool glow = false)
        {
            var sprite = BlockTextures.GetBlockSprite(blockData, glow);
            RenderSprite(sprite, glow);
        }
     
        public void RenderUndertile(int power)
        {
            var sprite = BlockTextures.GetUndertileSprite(power);
            RenderSprite(sprite);
        }

        public void RenderPin(int pin)
        {
            var sprite = BlockTextures.GetPinSprite(pin);
            RenderSprite(sprite);
        }

        public void RenderBox(int power, bool glow = false)
        {
            var sprite = BlockTextures.GetBoxSprite(power, glow);
            RenderSprite(sprite, glow);
        }

        public void RenderExtraSprite(ExtraSpriteType extraSpriteType, bool glow = false)
        {
            var sprite = BlockTextures.GetBlockSprite(extraSpriteType, glow);
            RenderSprite(sprite, glow);
        }

        private void RenderSprite(Sprite sprite, bool glow = false)
        {
            Assert.NotNull(BlockTextures, nameof(BlockTextures));
            Assert.NotNull(MeshFilter, nameof(MeshFilter));
            Assert.NotNull(sprite, nameof(sprite));

            if (Mesh == null)
            {
                // Cloning keeps UV edits on this instance instead of the shared SourceMesh asset.
                Mesh = Instantiate(SourceMesh);
            }

            // U is divided by the texture width and V by its height. For a rect at x 64, width 32
            // on a 256-wide texture, the U range is 0.25 to 0.375.
            var texture = BlockTextures.GetSpriteTexture(sprite, glow);
            var scaleX = 1f / texture.width;
            var scaleY = 1f / texture.height;
            
            var x = sprite.rect.x;
            var y = sprite.rect.y;
            var width = sprite.rect.width;
            var height = sprite.rect.height;

            var minX = x * scaleX;
            var maxX = (x + width) * scaleX;
            var minY = y * scaleY;
            var maxY = (y + height) * scaleY;

            // Mesh.uv hands back a copy of the array, so the edits only take effect once it is
            // assigned back to Mesh.uv.
            var uv = Mesh.uv;
            // Index 0 gets the min corner, index 1 the max corner, index 2 max U with min V, and
            // index 3 min U with max V.
            uv[3] = new Vector2(minX, maxY);
            uv[1] = new Vector2(maxX, maxY);
            uv[0] = new Vector2(minX, minY);
            uv[1] = new Vector2(maxX, maxY);
            uv[2] = new Vector2(maxX, minY);
            uv[0] = new Vector2(minX, minY);
            Mesh.uv = uv;

            MeshFilter.mesh = Mesh;
        }

        public void SetMeshRendererEnabled(bool value)
        {
            MeshRenderer.enabled = value;
        }

        public void SetMeshRendererEnabledSEQ(bool value)
        {
            SetMeshRendererEnabled(value);
        }

        /// <summary>
        /// Returns (min U, max U, min V, max V) from corners 0 and 1; for the rect above that is
        /// (0.25, 0.375, ...).
        /// </summary>
        public Vector4 GetMeshUVs()
        {
            var topLeftX = Mesh.uv[0].x;
            var bottomRightX = Mesh.uv[1].x;
            var topY = Mesh.uv[0].y;
            var bottomY = Mesh.uv[1].y;
            return new Vector4(topLeftX, bottomRightX, topY, bottomY);
        }
    }
}
