// The host's part of the Unity stand-in: the loaded objects, loading a scene, and running frames as
// the engine's loop does (Start once, then Update on active objects, then coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();

        // Destroys every object that DontDestroyOnLoad did not keep, then builds the scene's objects.
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in Objects.ToArray())
                if (!Kept(go))
                    Object.Destroy(go);
            build();
        }
        static bool Kept(GameObject go) => go.kept || go.transform.parent != null && Kept(go.transform.parent.gameObject);

        // The game quits: every object goes, kept ones too.
        public static void Quit()
        {
            foreach (GameObject go in Objects.ToArray())
                Object.Destroy(go);
        }

        public static void RunFrames(int count, float deltaTime)
        {
            for (int frame = 0; frame < count; frame++)
            {
                Time.deltaTime = deltaTime;
                MonoBehaviour[] active = Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
                foreach (MonoBehaviour b in active)
                    if (b != null && started.Add(b))
                        b.Call("Start");
                foreach (MonoBehaviour b in active)
                    if (b != null)
                        b.Call("Update");
                foreach (Routine r in routines.ToArray())
                {
                    r.wait -= deltaTime;
                    if (r.owner == null || r.wait <= 0)
                        routines.Remove(r);
                    if (r.owner != null && r.wait <= 0)
                        Step(r);
                }
            }
        }

        // A coroutine runs to its first yield at once, then resumes after its WaitForSeconds.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) => Step(new Routine { owner = owner, steps = steps });
        static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
                return;
            r.wait = (r.steps.Current as WaitForSeconds)?.seconds ?? 0;
            routines.Add(r);
        }
    }
}
