// Stand-in of the Unity engine: sprites, renderers, canvas, camera, 2D colliders and player prefs.
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder picture with a name.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Draws a sprite in the world.
    /// </summary>
    public class SpriteRenderer : Component
    {
        /// <summary>
        /// The sprite drawn.
        /// </summary>
        public Sprite sprite;
    }

    /// <summary>
    /// Draws a mesh, such as a cube, in the world.
    /// </summary>
    public class MeshRenderer : Component
    {
    }

    /// <summary>
    /// Root of drawn UI; a higher sorting order draws on top.
    /// </summary>
    public class Canvas : Behaviour
    {
        /// <summary>
        /// The drawing order.
        /// </summary>
        public int sortingOrder;
    }

    /// <summary>
    /// An orthographic camera looking along z.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Half the view's height in world units.
        /// </summary>
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera of the scene.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        private float UnitsPerPixel
        {
            get { return 2 * orthographicSize / Screen.height; }
        }

        /// <summary>
        /// The world point under the screen pixel, z in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 pPoint)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (pPoint.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (pPoint.y - Screen.height / 2f) * UnitsPerPixel, eye.z + pPoint.z);
        }

        /// <summary>
        /// The screen pixel of the world point, z its distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 pPoint)
        {
            Vector3 eye = transform.position;
            return new Vector3((pPoint.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (pPoint.y - eye.y) / UnitsPerPixel + Screen.height / 2f, pPoint.z - eye.z);
        }

        /// <summary>
        /// A ray from the camera's plane at the screen pixel, going forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pPoint)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(pPoint.x, pPoint.y, 0)), direction = new Vector3(0, 0, 1) };
        }
    }

    /// <summary>
    /// A 2D collision shape.
    /// </summary>
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A box around the object's position, its size times the object's scale.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// The box's width and height.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 pPoint)
        {
            Vector3 centre = transform.position;
            Vector3 scale = transform.localScale;
            return Math.Abs(pPoint.x - centre.x) <= size.x * scale.x / 2 && Math.Abs(pPoint.y - centre.y) <= size.y * scale.y / 2;
        }
    }

    /// <summary>
    /// What a 2D ray hit.
    /// </summary>
    public struct RaycastHit2D
    {
        /// <summary>
        /// The collider hit.
        /// </summary>
        public Collider2D collider;
    }

    /// <summary>
    /// 2D ray queries.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>
        /// Every box collider of an active object that holds the ray's origin.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 pOrigin, Vector2 pDirection)
        {
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<BoxCollider2D>()
                .Where(c => c.enabled && c.Holds(pOrigin)).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }

    /// <summary>
    /// Saved values by key, kept in the prefs file.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Values
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static string _path;
        private static Values _values = new Values();

        /// <summary>
        /// Reads the values from the prefs file, which Save writes from then on.
        /// </summary>
        public static void Load(string pPath)
        {
            _path = pPath;
            _values = File.Exists(pPath) ? JsonSerializer.Deserialize<Values>(File.ReadAllText(pPath)) : new Values();
        }

        /// <summary>
        /// Writes the values to the prefs file.
        /// </summary>
        public static void Save()
        {
            if (_path != null)
            {
                File.WriteAllText(_path, JsonSerializer.Serialize(_values));
            }
        }

        /// <summary>
        /// True when the key holds a value.
        /// </summary>
        public static bool HasKey(string pKey)
        {
            return _values.Ints.ContainsKey(pKey) || _values.Floats.ContainsKey(pKey) || _values.Strings.ContainsKey(pKey);
        }

        /// <summary>
        /// Stores a whole number.
        /// </summary>
        public static void SetInt(string pKey, int pValue)
        {
            _values.Ints[pKey] = pValue;
        }

        /// <summary>
        /// Stores a number.
        /// </summary>
        public static void SetFloat(string pKey, float pValue)
        {
            _values.Floats[pKey] = pValue;
        }

        /// <summary>
        /// Stores a text.
        /// </summary>
        public static void SetString(string pKey, string pValue)
        {
            _values.Strings[pKey] = pValue;
        }

        /// <summary>
        /// The whole number stored, or the default.
        /// </summary>
        public static int GetInt(string pKey, int pDefault)
        {
            return _values.Ints.TryGetValue(pKey, out int value) ? value : pDefault;
        }

        /// <summary>
        /// The number stored, or the default.
        /// </summary>
        public static float GetFloat(string pKey, float pDefault)
        {
            return _values.Floats.TryGetValue(pKey, out float value) ? value : pDefault;
        }

        /// <summary>
        /// The text stored, or the default.
        /// </summary>
        public static string GetString(string pKey, string pDefault)
        {
            return _values.Strings.TryGetValue(pKey, out string value) ? value : pDefault;
        }
    }
}
