// Stands in for the Unity engine, which is the host and isn't rebuilt here: objects, game objects,
// components, behaviours and transforms, with Unity's rule that a destroyed object counts as null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed;
            bool bIsNull = b is null || b.destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The object, its children and their components count as null from now on and get no more
        /// messages.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once in this stub, and a component passed alone is
            // ignored, while Unity defers destroying until the end of the frame and also destroys
            // a lone component.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                foreach (GameObject each in gameObject.Tree())
                {
                    each.destroyed = true;
                    each.components.ForEach(part => part.destroyed = true);
                    Host.objects.Remove(each);
                }
            }
        }

        /// <summary>
        /// Clones the original GameObject with its children and components into the scene; references
        /// into the original point at the clone's own parts. The clone is awake at once.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned in this stub; passing a component makes the cast
            // give null and the call fail, while Unity clones the component's GameObject and
            // returns the copy of that component.
            List<GameObject> tree = (original as GameObject).Tree();
            var copies = new Dictionary<Object, Object>();
            foreach (GameObject gameObject in tree)
            {
                // The clone keeps the original's name here, while Unity appends "(Clone)" to it.
                var copy = (GameObject)gameObject.MemberwiseClone();
                copy.components = gameObject.components.Select(part => (Component)part.MemberwiseClone()).ToList();
                copies[gameObject] = copy;
                for (int i = 0; i < copy.components.Count; i++)
                {
                    copies[gameObject.components[i]] = copy.components[i];
                }
            }
            foreach (Object copy in copies.Values)
            {
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out Object own))
                        {
                            field.SetValue(copy, own);
                        }
                    }
                }
                if (copy is Transform transform)
                {
                    transform.children = transform.children.Select(child => (Transform)copies[child]).ToList();
                }
            }
            var clones = tree.Select(gameObject => (GameObject)copies[gameObject]).ToList();
            Host.objects.AddRange(clones);
            Host.Awake(clones);
            return (T)copies[original];
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.objects.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components)
                .FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Keeps the object through scene loads; given a component, its GameObject is kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component component ? component.gameObject : (GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// A Transform of another kind, such as RectTransform, takes the place of the one the object
        /// has; add it before the object gets a parent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform transform)
            {
                components.Remove(this.transform);
                this.transform = transform;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// An object that becomes active in the hierarchy for the first time is woken here.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.Awake(Tree());
            }
        }

        /// <summary>
        /// The first active object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        internal List<GameObject> Tree()
        {
            var tree = new List<GameObject> { this };
            foreach (Transform child in transform.children)
            {
                tree.AddRange(child.gameObject.Tree());
            }
            return tree;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Host.Schedule(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.Schedule(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(call => call.target == this && call.method == methodName);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Each position is kept on its own in this stub, so moving a parent leaves its children
        /// where they are, while in Unity children move with their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class ScriptableObject : Object
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }
}
