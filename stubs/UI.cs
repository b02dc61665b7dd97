// Stand-in for Unity's UI package and engine modules: UnityEngine.UI (Image, Text, Button, GridLayoutGroup),
// UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (the drag handler interfaces) and
// UnityEngine.SceneManagement (scenes by name and build index, loaded by Host at the end of the frame).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 spacing;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public static bool operator ==(Scene a, Scene b) => a.buildIndex == b.buildIndex && a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object o) => o is Scene s && this == s;
        public override int GetHashCode() => HashCode.Combine(name, buildIndex);
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static Scene GetActiveScene() => Host.activeScene;
        /// <summary>
        /// This stub names a scene for any listed build index, loaded or not, while Unity gives a
        /// valid scene only for a loaded one.
        /// </summary>
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(Host.scenes[buildIndex].name, buildIndex);
    }
}
