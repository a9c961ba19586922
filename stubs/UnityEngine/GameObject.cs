// Stand-in for Unity's scene objects: GameObject, its components and the attributes a scene reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public enum Space { World, Self }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns void and runs even on an inactive object, unlike Unity, which returns a
        /// Coroutine and won't start one on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Vector3 euler;
        public Vector3 localPosition { get; set; }

        /// <summary>Read back in [0, 360), as Unity's are.</summary>
        public Vector3 eulerAngles
        {
            get => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
            set => euler = value;
        }

        /// <summary>The scripts only turn about z, where Self and World agree.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            euler = new Vector3(euler.x + xAngle, euler.y + yAngle, euler.z + zAngle);
        }

        static float Wrap(float angle)
        {
            var wrapped = angle % 360f;
            return wrapped < 0 ? wrapped + 360f : wrapped;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>Every object stands in a UI scene, so its transform is a RectTransform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(RectTransform));
        }

        public T AddComponent<T>() where T : Component
        {
            foreach (var required in typeof(T).GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(required.m_Type0.IsInstanceOfType))
                {
                    Add(required.m_Type0);
                }
            }
            return (T)Add(typeof(T));
        }

        Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineHost.Register(behaviour);
                if (activeSelf)
                {
                    // No Awake is sent, unlike Unity, which calls Awake before OnEnable on a newly
                    // added behaviour.
                    EngineHost.Send(behaviour, "OnEnable");
                }
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            var activated = value && !activeSelf;
            activeSelf = value;
            if (activated)
            {
                foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled))
                {
                    EngineHost.Send(behaviour, "OnEnable");
                }
            }
            // No OnDisable is sent, unlike Unity, which calls it on enabled behaviours when their
            // object is deactivated.
            if (!value)
            {
                foreach (var behaviour in components.OfType<MonoBehaviour>())
                {
                    EngineHost.StopCoroutines(behaviour);
                }
            }
        }
    }
}
