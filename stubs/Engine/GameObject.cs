// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable as Unity raises them),
// tags, Find, SendMessage and BroadcastMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _activeInHierarchy;
        internal bool _dontDestroy;
        internal bool _isAsset;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            _transform = new Transform();
            AttachRaw(_transform);
            _isAsset = Engine.CreatingAssets;
            if (live)
            {
                Engine.Register(this);
                RefreshActive();
            }
        }

        internal Transform SwapToRectTransform()
        {
            if (_transform is RectTransform) return _transform;
            var rt = new RectTransform();
            _components[_components.IndexOf(_transform)] = rt;
            rt._gameObject = this;
            rt.TakeOver(_transform);
            _transform = rt;
            return rt;
        }

        internal void AttachRaw(Component c)
        {
            c._gameObject = this;
            c.name = name;
            if (!(c is Transform)) _components.Add(c);
            else if (!_components.Contains(c)) _components.Insert(0, c);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, where Unity throws when a tag that the project
        /// does not define is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, where Unity throws for a value outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeInHierarchy && !_destroyed;
        /// <summary>Active for GetComponent(s)InChildren: a prefab asset's objects count by their own activeSelf, as
        /// Unity searches a prefab (the search goes down the chain).</summary>
        bool Searchable => _isAsset ? _activeSelf && !_destroyed : activeInHierarchy;
        /// <summary>
        /// A tag that is not defined simply compares false in this stub, where Unity reports an
        /// error for it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public override string name
        {
            get => base.name;
            set { base.name = value; if (_components != null) foreach (var c in _components) c.SetNameRaw(value); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            transform.root.gameObject.RefreshActive();
        }

        bool ComputeActive()
        {
            if (_isAsset || _destroyed || !_activeSelf) return false;
            var p = transform.parent;
            return p == null ? Engine.IsRegistered(this) : p.gameObject._activeInHierarchy;
        }

        /// <summary>Brings activeInHierarchy up to date for this object and its children, raising the messages. As in
        /// Unity, the whole hierarchy is marked first, so a parent's Awake/OnEnable already sees its children active.</summary>
        internal void RefreshActive()
        {
            var changed = new List<GameObject>();
            MarkActive(changed);
            foreach (var go in changed)
            {
                if (go._activeInHierarchy)
                {
                    foreach (var c in go._components.ToList())
                    {
                        if (!go._activeInHierarchy) break;
                        if (c is Behaviour b) b.Activate();
                    }
                }
                else
                {
                    foreach (var c in go._components.ToList())
                        if (c is Behaviour b) b.Deactivate();
                }
            }
        }

        void MarkActive(List<GameObject> changed)
        {
            bool now = ComputeActive();
            if (now != _activeInHierarchy)
            {
                _activeInHierarchy = now;
                changed.Add(this);
            }
            foreach (var child in transform._children.ToList())
                child.gameObject.MarkActive(changed);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return SwapToRectTransform();
            if (type.Namespace == "UnityEngine.UI" || type == typeof(Canvas)) SwapToRectTransform();
            var c = (Component)Activator.CreateInstance(type, true);
            Serializer.FillDefaults(c);
            AttachRaw(c);
            if (_activeInHierarchy && c is Behaviour b) b.Activate();
            return c;
        }

        public Component GetComponent(Type type) => _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => _components.FirstOrDefault(c => !c._destroyed && c.GetType().Name == type);
        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) => FindInChildren(type, includeInactive, true);
        // The object asked is searched whatever its state or its parents' (the game reads a Text under an object
        // it has just hidden, and searches prefab assets); below it, objects switched off are skipped.
        Component FindInChildren(Type type, bool includeInactive, bool asked)
        {
            if (!includeInactive && !asked && !_activeSelf) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var child in transform._children)
            {
                var r = child.gameObject.FindInChildren(type, includeInactive, false);
                if (r != null) return r;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> list)
        {
            if (!inactive && !go.Searchable) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform._children) Collect(child.gameObject, inactive, list);
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in _components.ToList())
                if (c is MonoBehaviour mb && !c._destroyed) any |= Engine.Message(mb, methodName, value, true);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (var child in transform._children.ToList()) child.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                foreach (var root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.name == path.Substring(0, slash)))
                {
                    var t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }
}
