// Stand-in for the Unity engine, not Unity: objects and components, written from the calls that the
// scripts in src/ make, plus what the host needs to build a scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Dead => destroyed;

        static bool Alive(Object o) => o is not null && !o.Dead;
        // A destroyed object equals null and is false, as in the engine.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b && this == b;
        public override int GetHashCode() => base.GetHashCode();

        // Null is ignored; the object goes at the end of the frame.
        public static void Destroy(Object o)
        {
            // A component passed in is ignored here, unlike Unity, whose Destroy removes that
            // component.
            if (o is GameObject g) Engine.doomed.Add(g);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only the object's own components are copied, each as a shallow copy whose fields
            // still point where the original's did; Unity also clones the child objects and points
            // references inside the copied hierarchy at the copies.
            foreach (var c in original.components.Skip(1))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        // A prefab is kept outside the scene: Find doesn't see it and it gets no messages.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) Engine.Objects.Add(this);
        }

        internal bool Live => !destroyed && activeSelf && (!transform.parent || transform.parent.gameObject.Live);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.Live && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        internal override bool Dead => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        // Fires even while the object is inactive; dropped once it is destroyed.
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Engine.time + time));
        public bool IsInvoking(string method) => Engine.invokes.Any(i => i.behaviour == this && i.method == method);
        public void StartCoroutine(string method) => Engine.Step(this, (System.Collections.IEnumerator)Engine.Call(this, method));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new();
        Quaternion turn = Quaternion.Euler(Vector3.zero);
        public Vector3 localPosition;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, with the parent's
            // rotation and scale ignored, unlike Unity, which applies both.
            get => parentTransform ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform ? value - parentTransform.position : value;
        }
        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 eulerAngles
        {
            get
            {
                var e = turn.euler;
                return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
            }
            set => turn = Quaternion.Euler(value);
        }
        public Quaternion rotation { get => turn; set => turn = value; }
        // Turns about the object's own axes.
        public void Rotate(Vector3 eulers) => turn = Quaternion.Product(turn, Quaternion.Euler(eulers));
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }
}
