// Stand-in for Unity's player loop, Time and MonoBehaviour (Invoke, coroutines); EngineLoop is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t, ft, ut;
        internal static float dt, udt;
        internal static bool inFixed;

        // Inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.
        public static float time { get { return (float)(inFixed ? ft : t); } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        public static float unscaledDeltaTime { get { return udt; } }
        /// <summary>
        /// This is the sum of the unscaled dt passed to Step, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)ut; } }
        public static float fixedTime { get { return (float)ft; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator e;
        internal double wait;
        internal int frame;
        internal Coroutine sub;
        internal bool done;

        // Runs to the next yield: null waits a frame, WaitForSeconds scaled time, a coroutine its end.
        internal void Step()
        {
            try
            {
                if (!e.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception x)
            {
                done = true;
                Debug.LogException(x);
                return;
            }
            object y = e.Current;
            frame = Time.frameCount;
            // Any other yielded object, such as WaitForEndOfFrame or WaitForFixedUpdate, waits
            // only one frame here. Unity waits for the matching point of its loop.
            wait = y is WaitForSeconds w ? Time.t + w.seconds : 0;
            sub = y as Coroutine ?? (y is IEnumerator n ? owner.StartCoroutine(n) : null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add((this, methodName, Time.t + time));
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.Item1, this) && i.Item2 == methodName);
        }

        public void CancelInvoke()
        {
            EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.Item1, this));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This starts the coroutine and runs it to its first yield even when the owner's
            // GameObject is inactive. Unity refuses with an error in that case.
            Coroutine c = new Coroutine { owner = this, e = routine };
            EngineLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine c)
        {
            if (c != null)
                c.done = true;
        }
    }

    public static class EngineLoop
    {
        internal static List<(MonoBehaviour, string, double)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(float, Object)> doomed = new List<(float, Object)>();

        public static void Reset()
        {
            foreach (GameObject g in GameObject.roots.ToArray())
                g.Kill();
            GameObject.roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            Time.t = Time.ft = Time.ut = 0;
            Time.dt = Time.udt = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.Reset();
            GUI.Reset();
            Resources.cache.Clear();
            Random.InitState(0);
            DG.Tweening.DOTween.KillAll();
            PlayerPrefs.Load();
            Application.isQuitting = Application.QuitRequested = false;
        }

        // One frame: fixed steps (FixedUpdate, physics), Start, Update, invokes, coroutines, tweens, LateUpdate, OnGUI.
        public static void Step(float dt = 1f / 60f)
        {
            Time.frameCount++;
            Time.udt = dt;
            Time.dt = dt * Time.timeScale;
            Time.t += Time.dt;
            Time.ut += dt;
            // Start comes before a new behaviour's first FixedUpdate too, as in Unity.
            Starts();
            // Unlike Unity, there is no maximumDeltaTime cap: every fixed step that dt covers is
            // run. For example, dt = 1 s with fixedDeltaTime 0.02 s runs about 50 of them in one
            // frame.
            while (Time.ft + Time.fixedDeltaTime <= Time.t)
            {
                Time.ft += Time.fixedDeltaTime;
                Time.inFixed = true;
                Each("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            Starts();
            Each("Update");
            foreach (var i in invokes.Where(i => i.Item3 <= Time.t).OrderBy(i => i.Item3).ToList())
                if (invokes.Remove(i) && i.Item1)
                    i.Item1.Send(i.Item2);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (!c.owner || !c.owner.go.activeInHierarchy))
                    c.done = true;
                if (!c.done && (c.sub == null || c.sub.done) && c.frame < Time.frameCount && c.wait <= Time.t)
                    c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.ManualUpdate(Time.dt, dt);
            Each("LateUpdate");
            GUI.Begin();
            Each("OnGUI");
            GUI.End();
            Input.EndFrame();
            foreach (var d in doomed.Where(d => d.Item1 <= Time.time).ToList())
            {
                doomed.Remove(d);
                Object.Destroy(d.Item2);
            }
        }

        // Steps of 1/60 s for that much unscaled time.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 60f - 1e-3f); n > 0; n--)
                Step();
        }

        internal static List<Component> Live()
        {
            return GameObject.Live().SelectMany(g => g.comps).ToList();
        }

        static void Starts()
        {
            foreach (Component c in Live())
                if (c.on && !c.started)
                {
                    c.started = true;
                    c.Send("Start");
                }
        }

        static void Each(string m)
        {
            foreach (Component c in Live())
                if (c.on && c.started)
                    c.Send(m);
        }
    }
}
