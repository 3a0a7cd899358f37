// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): plain C# objects kept in creation order by Engine, with Instantiate copying the
// serialized fields as the engine does. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps engine objects as plain C# instances. Each new component goes into Engine.Components.
    /// Destroy and SetActive call Engine.StopInactive. Instantiate copies a GameObject tree, then
    /// copies its components' public and [SerializeField] fields, remapping references into the
    /// copied tree.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components.OfType<T>().FirstOrDefault(x => (x as Component).gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Takes effect at once, unlike Unity, which destroys at the end of the frame. Given a
        /// component, it also destroys that component's whole GameObject and children, where Unity
        /// removes only that component.
        /// </summary>
        public static void Destroy(Object o)
        {
            var go = o as GameObject ?? (o as Component).gameObject;
            go.transform.SetParent(null);
            go.Destroy();
        }

        /// <summary>
        /// Copies a GameObject, or a component's GameObject returning the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = source.Copy(null, copies);
            copy.name = source.name + "(Clone)";
            foreach (var pair in copies.Where(x => x.Key is Component && !(x.Key is Transform)))
            {
                foreach (var field in SerializedFields(pair.Key.GetType()))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                }
            }
            Engine.Wake(copy);
            return (T)copies[original];
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
            {
                return copies.TryGetValue(o, out var copy) ? copy : o;
            }
            // Only generic lists are rebuilt here. An array field keeps the very same array in the
            // clone, unlike Unity, which copies serialized arrays.
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    result.Add(Remap(item, copies));
                }
                return result;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            var component = Add(typeof(T));
            if (component is MonoBehaviour behaviour)
            {
                Engine.Wake(new[] { behaviour });
            }
            return (T)component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Wake(this);
            }
            else if (was && !activeInHierarchy)
            {
                Engine.StopInactive();
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(x => x.gameObject.Tree()));
        }

        private Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.Components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (var component in components.Where(x => !(x is Transform)))
            {
                copies[component] = copy.Add(component.GetType());
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }

        internal void Destroy()
        {
            foreach (var go in Tree().ToList())
            {
                go.destroyed = true;
                go.components.ForEach(x => x.destroyed = true);
            }
            Engine.StopInactive();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.Tree().Where(x => x.activeInHierarchy).Select(x => x.GetComponent<T>()).FirstOrDefault(x => x != null);
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Vector3 position
        {
            // Adds the parent's position only, unlike Unity, which also applies the parent's
            // rotation and scale; localScale plays no part in position here.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>
        /// The direct child of that name, or null.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(x => x.name == childName);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);

        /// <summary>
        /// Calls the method of that name, of any access and base classes included, as a coroutine.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = Engine.Method(GetType(), methodName);
            var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.Start(this, (IEnumerator)method.Invoke(this, arguments), methodName);
        }

        public void StopCoroutine(string methodName) => Engine.Stop(x => x.owner == this && x.name == methodName);

        public void StopCoroutine(Coroutine routine) => Engine.Stop(x => x == routine);
    }
}
