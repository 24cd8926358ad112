// Stand-in for Unity's UI, scene manager and tilemap modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.Tilemaps), and the namespaces that the game's scripts
// import without using anything in them. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>Scenes are builder functions that the host registers; a load takes effect at the next frame.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static Scene active;
        static int? pending;

        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        /// <summary>
        /// Returns nothing here, unlike Unity, which returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            foreach (var s in scenes)
                if (s.Value.name == sceneName) pending = s.Key;
        }

        internal static Action TakePending()
        {
            if (pending is not int index || !scenes.TryGetValue(index, out var scene)) return null;
            pending = null;
            active = new Scene { buildIndex = index, name = scene.name };
            return scene.build;
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour
    {
        public BoundsInt cellBounds;
        /// <summary>
        /// Adds the cell index to the transform position, so one cell is one world unit; Unity
        /// instead applies the parent Grid's cell size and layout.
        /// </summary>
        public Vector3 CellToWorld(Vector3Int cellPosition) => transform.position + cellPosition;
    }
}

namespace TMPro { }
namespace UnityEngine.SocialPlatforms.Impl { }
namespace UnityEngine.Windows { }
