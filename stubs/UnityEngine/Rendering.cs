// Stand-in for Unity's rendering classes (Light, Renderer, MeshRenderer, Material, Sprite, Canvas): they hold values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public int sortingOrder;

        public Material material
        {
            // The first read makes a blank Material and later reads return that same one; Unity
            // instead hands out a per-renderer copy of the shared material.
            get { return ownMaterial ??= new Material(); }
            set { ownMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value)
        {
            textureOffsets[name] = value;
        }
    }

    public class Sprite : Object
    {
    }

    public class Canvas : Behaviour
    {
    }
}
