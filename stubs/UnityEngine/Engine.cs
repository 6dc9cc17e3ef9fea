// Stand-in for the Unity engine's frame loop: the host runs it for a number of seconds in fixed
// 0.02 s frames. Each frame, for the components of active objects: Start once, FixedUpdate,
// Update, then the coroutines that are due. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        // Forgets every object, as loading a new scene does.
        public static void Clear()
        {
            objects.Clear();
            started.Clear();
            routines.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int frame = 0; frame < frames; frame++)
            {
                Pass("Start");
                Pass("FixedUpdate");
                Pass("Update");
                foreach (Routine routine in routines.ToArray())
                {
                    // A coroutine stops with its object.
                    if (!routine.owner.gameObject.activeInHierarchy)
                    {
                        routines.Remove(routine);
                        continue;
                    }
                    routine.wait -= Time.deltaTime;
                    if (routine.wait <= 0f && !Step(routine))
                    {
                        routines.Remove(routine);
                    }
                }
                Input.EndFrame();
            }
        }

        static void Pass(string method)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null || !behaviour.enabled || !gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (method == "Start" ? started.Add(behaviour) : started.Contains(behaviour))
                    {
                        Call(behaviour, method);
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs the coroutine to its next yield; false once it has finished.
        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.wait = wait == null ? 0f : wait.seconds;
            return true;
        }

        internal static void Call(object target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
            {
                info.Invoke(target, null);
            }
        }
    }
}
