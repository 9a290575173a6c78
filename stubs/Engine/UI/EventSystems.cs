// Stand-in for UnityEngine.EventSystems: EventSystem.current, RaycastAll over the active RectTransforms under the
// pointer (front-most first; screen and world coordinates are the same here), the selected object, and the
// pointer data the scripts build.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public int depth { get; set; }
        public Vector2 screenPosition { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        public static EventSystem current { get => _current != null ? _current : null; set => _current = value; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { if (_current == null) _current = this; }
        void OnDisable() { }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        /// <summary>Every active RectTransform whose world rectangle holds the pointer, the last drawn first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<GameObject>();
            foreach (var root in Engine.RootObjects()) Collect(root.transform, eventData.position, hits);
            hits.Reverse();
            int depth = hits.Count;
            foreach (var go in hits) raycastResults.Add(new RaycastResult { gameObject = go, depth = depth--, screenPosition = eventData.position });
        }

        static void Collect(Transform t, Vector2 p, List<GameObject> hits)
        {
            if (!t.gameObject.activeInHierarchy) return;
            // Any active RectTransform counts as a hit here; Unity's GraphicRaycaster hits only
            // Graphics whose raycastTarget is on, under a Canvas with a raycaster.
            if (t is RectTransform rt)
            {
                var corners = new Vector3[4];
                rt.GetWorldCorners(corners);
                if (p.x >= corners[0].x && p.x <= corners[2].x && p.y >= corners[0].y && p.y <= corners[2].y) hits.Add(t.gameObject);
            }
            foreach (Transform c in t) Collect(c, p, hits);
        }
    }
}
