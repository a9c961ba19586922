// Stand-in for Unity's player loop: the host (the example or a test) steps frames and sets the
// serialized fields that a scene file would. Not part of Unity's API.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Wait;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            notStarted.Add(behaviour);
        }

        /// <summary>Calls a lifecycle method by name, private ones included, as Unity does.</summary>
        internal static void Send(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, AnyInstance, null, System.Type.EmptyTypes, null)?.Invoke(behaviour, null);
        }

        /// <summary>Runs the coroutine to its first yield at once; later frames resume it.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            if (Resume(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>Drops the behaviour's coroutines, as Unity does when its object is deactivated.</summary>
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(routine => routine.Owner == owner);
        }

        static bool Resume(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                return false;
            }
            routine.Wait = routine.Body.Current is WaitForSeconds wait ? wait.m_Seconds : 0;
            return true;
        }

        /// <summary>One frame: Start for new components, Update on active behaviours, then coroutines.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var behaviour in notStarted.ToArray())
            {
                notStarted.Remove(behaviour);
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (var routine in routines.ToArray())
            {
                routine.Wait -= deltaTime;
                if (routine.Wait <= 0 && !Resume(routine))
                {
                    routines.Remove(routine);
                }
            }
        }

        public static void Step(float deltaTime, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step(deltaTime);
            }
        }

        /// <summary>Sets a serialized field by name, as a scene file does.</summary>
        public static void SetField(object component, string field, object value)
        {
            component.GetType().GetField(field, AnyInstance).SetValue(component, value);
        }
    }
}
