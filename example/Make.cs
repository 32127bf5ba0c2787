using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What a scene or prefab file would hold, made in code: objects, colliders, texts, blank art.
    /// Objects are parented before components are added, so a prefab (under the inactive prefab
    /// holder) never wakes, and a scene object wakes once its scene is built.
    /// </summary>
    public static class Make
    {
        public const int GroundLayer = 8;

        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>A UI object: its transform is a RectTransform.</summary>
        public static GameObject Ui(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = Go(name, parent, x, y);
            go.AddComponent<RectTransform>();
            return go;
        }

        public static TextMeshProUGUI Text(string name, Transform parent, string text = "")
        {
            TextMeshProUGUI label = Ui(name, parent).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        public static Image Image(string name, Transform parent)
        {
            return Ui(name, parent).AddComponent<Image>();
        }

        public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetX = 0, float offsetY = 0)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.offset = new Vector2(offsetX, offsetY);
            box.isTrigger = trigger;
            return box;
        }

        public static CircleCollider2D Circle(GameObject go, float radius, bool trigger = false)
        {
            CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
            circle.radius = radius;
            circle.isTrigger = trigger;
            return circle;
        }

        /// <summary>A trigger probe child: a box of the given size at (x, y) carrying T.</summary>
        public static GameObject Probe<T>(string name, Transform parent, float x, float y, float width, float height) where T : Component
        {
            GameObject go = Go(name, parent, x, y);
            Box(go, width, height, true);
            go.AddComponent<T>();
            return go;
        }

        /// <summary>Ground: a solid box tagged and layered "Ground", its top edge at y.</summary>
        public static GameObject Ground(Transform parent, float x, float y, float width, float depth = 10)
        {
            GameObject go = Go("Ground", parent, x + width / 2, y - depth / 2);
            go.tag = "Ground";
            go.layer = GroundLayer;
            Box(go, width, depth);
            return go;
        }

        public static SpriteRenderer Sprite(GameObject go, string name = null)
        {
            SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
            renderer.sprite = BlankSprite(name ?? go.name);
            return renderer;
        }

        /// <summary>Art is a blank placeholder: a sprite without pixels.</summary>
        public static Sprite BlankSprite(string name)
        {
            Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(new Vector2(0, 0), new Vector2(1, 1)), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        public static Texture2D BlankTexture(string name)
        {
            return new Texture2D(1, 1) { name = name };
        }

        /// <summary>Sound is a blank placeholder: a silent clip with a length.</summary>
        public static AudioClip Clip(string name, float seconds)
        {
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        public static Blocks Block(GameObject block, float width, float endHeight, int difficultyMin = 0, int difficultyMax = 100)
        {
            return new Blocks { block = block, width = width, endHeight = endHeight, difficultyMin = difficultyMin, difficultyMax = difficultyMax };
        }

        /// <summary>
        /// A block prefab: its origin is the left end of its ground's top edge, it spans x from 0 to
        /// width, and the next block starts at (width, endHeight).
        /// </summary>
        public static GameObject FlatBlock(string name, float width)
        {
            GameObject block = Assets.Prefab(name);
            Ground(block.transform, 0, 0, width);
            return block;
        }

        /// <summary>Places a copy of a prefab inside another prefab (or scene object) at a local position.</summary>
        public static GameObject Place(GameObject prefab, Transform parent, float x, float y)
        {
            GameObject copy = Object.Instantiate(prefab, parent);
            copy.name = prefab.name;
            copy.transform.localPosition = new Vector3(x, y, 0);
            return copy;
        }
    }
}
