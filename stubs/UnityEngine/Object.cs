// Stand-in for Unity's UnityEngine.Object (Unity is the host engine and is not rebuilt here):
// names, Unity's null check that also holds for destroyed objects, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        public static implicit operator bool(Object obj) { return Alive(obj); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Compares references only, so unlike Unity's Equals, a destroyed object does not equal
        /// null here.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

        public static T Instantiate<T>(T original) where T : Object { return Copy(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, position, rotation);
        }

        /// <summary>
        /// Copies the GameObject of the original (a GameObject or one of its components) with its
        /// children into the scene; references inside the copied hierarchy point at the copies.
        /// </summary>
        static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(root, null, map);
            foreach (var pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform)
                    continue;
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Copies every instance field, private and non-serialized ones too, where
                    // Unity copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (value is Object reference && map.TryGetValue(reference, out Object mapped))
                            value = mapped;
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            copy.name = root.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Host.Added(copy);
            return (T)map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in source.transform.children)
                CopyObject(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
