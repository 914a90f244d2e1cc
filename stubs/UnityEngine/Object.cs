// Stand-in for UnityEngine (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform): the object tree, components and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        internal Object CloneRaw()
        {
            var o = (Object)MemberwiseClone();
            o.destroyed = false;
            return o;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => StubEngine.Destroy(obj);
        public static void DestroyImmediate(Object obj) => StubEngine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone.Make(original, null, false, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Clone.Make(original, null, true, (position, rotation));

        /// <summary>The first component of that type on an active object (in creation order).</summary>
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in StubEngine.objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    internal enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelfValue = true;
        internal bool dontDestroy;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            StubEngine.objects.Add(this);
            if (withTransform) Attach(new Transform());
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged". Unity throws when the
        /// tag is not defined in the project.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        /// <summary>
        /// Any int is kept as the layer here. Unity rejects layers outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) StubEngine.Activation(this, !was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t)
            {
                if (tr != null)
                {
                    components.Remove(tr);
                    t.CopyFrom(tr);
                }
                tr = t;
                components.Insert(0, t);
            }
            else components.Add(c);
            c.OnEngineAttach();
            if (c is MonoBehaviour mb) StubEngine.behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || (componentType.IsSubclassOf(typeof(Transform)) && tr.GetType() == componentType)) return tr;
            var c = (Component)Activator.CreateInstance(componentType);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) StubEngine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>This object and its descendants, depth first; inactive ones left out unless asked for.</summary>
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in tr.children.ToList())
                foreach (var g in child.gameObject.Tree(includeInactive))
                    yield return g;
        }

        /// <summary>The active object of that name, or at that path ("A/B", "/Root/B").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/');
                foreach (var root in StubEngine.Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return StubEngine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, disabled ones too (for animation events and trigger messages).</summary>
        internal void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                any |= Messages.Send(mb, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        internal override string GetName() => go?.name ?? base.GetName();
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        /// <summary>Called whenever the component is attached to an object (AddComponent, or a clone after its fields are set).</summary>
        internal virtual void OnEngineAttach() { }
        /// <summary>Called when the component is destroyed.</summary>
        internal virtual void OnEngineDetach() { }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && mb.awoken && go != null && go.activeInHierarchy)
                    Messages.Call(mb, value ? Messages.OnEnable : Messages.OnDisable);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal long awakeOrder;

        /// <summary>Runs the routine up to its first yield now, then each frame as its yields say.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            StubEngine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in StubEngine.coroutines)
                if (co.owner == this && co.routine == routine) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var co in StubEngine.coroutines)
                if (co.owner == this) co.Stop();
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        internal void CopyFrom(Transform t)
        {
            localPos = t.localPos; localScl = t.localScl; localRot = t.localRot;
            parentT = t.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(t)] = this;
            children.AddRange(t.children);
            foreach (var c in children) c.parentT = this;
        }

        public Transform parent { get => parentT; set => SetParent(value); }
        /// <summary>
        /// root is internal here, though it is public in Unity.
        /// </summary>
        internal Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        internal Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }

        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            float angle = (float)Math.Acos(Mathf.Clamp(Vector3.Dot(from.normalized, to.normalized), -1, 1)) * Mathf.Rad2Deg;
            var axis = Vector3.Cross(from, to);
            if (axis.sqrMagnitude < 1e-12f) return angle > 90 ? Quaternion.AngleAxis(180, Vector3.up) : Quaternion.identity;
            return Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>
        /// Scale is applied as lossyScale along this transform's own axes before rotating. This
        /// matches Unity's matrix-based TransformPoint only when parent scales are uniform or the
        /// axes line up; a rotated child under a non-uniformly scaled parent lands elsewhere than
        /// in Unity. InverseTransformPoint undoes this same model.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (var t = p; t != null; t = t.parentT) if (t == this) return;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? scl.x : scl.x / ps.x, ps.y == 0 ? scl.y : scl.y / ps.y, ps.z == 0 ? scl.z : scl.z / ps.z);
            }
            if (wasActive != go.activeInHierarchy) StubEngine.Activation(go, !wasActive);
        }

        /// <summary>The child of that name, or at that path below this one ("a/b").</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    /// <summary>
    /// The class is empty here, so none of Unity's RectTransform members exist, such as the
    /// anchors, pivot, anchoredPosition or sizeDelta. It behaves only as a plain Transform.
    /// </summary>
    public sealed class RectTransform : Transform { }
}
