// Stand-in for the engine (Unity): the player loop. The host calls Player.Frame once per frame; waits run on
// the virtual clock Time.time, so a host decides how fast time passes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due;
            // The frame it was asked in: it runs on a later one.
            public int frame;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
        }

        internal static readonly List<Timed> invokes = new List<Timed>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static bool s_EndOfFrame;
        static bool s_InFrame;

        // One frame: Start, FixedUpdate, Update, invokes and coroutines, LateUpdate, end of frame,
        // deferred destruction, then a level load that was asked for.
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            s_InFrame = true;
            List<MonoBehaviour> started;
            do
            {
                started = Scene.Behaviours().FindAll(b => !b.m_Started);
                foreach (MonoBehaviour b in started)
                {
                    if (!b.m_Started && b.gameObject.activeInHierarchy && !b.m_Destroyed)
                    {
                        b.m_Started = true;
                        Scene.Call(b, "Start");
                    }
                }
            }
            while (started.Count > 0);
            Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Timed t in invokes.FindAll(i => i.due <= Time.time && i.frame < Time.frameCount).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(t);
                if (t.action != null)
                {
                    t.action();
                }
                else if (!t.owner.m_Destroyed)
                {
                    Scene.Call(t.owner, t.method);
                }
            }
            Resume(false);
            Broadcast("LateUpdate");
            s_EndOfFrame = true;
            Resume(true);
            s_EndOfFrame = false;
            foreach (Object o in Scene.destroyQueue.ToArray())
            {
                Scene.DestroyNow(o);
            }
            Scene.destroyQueue.Clear();
            s_InFrame = false;
            Application.LoadPending();
        }

        // Ends play: every object is destroyed and pending work dropped, so a host can start over.
        public static void Reset()
        {
            foreach (GameObject root in Scene.roots.ToArray())
            {
                Scene.DestroyNow(root);
            }
            Scene.destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            Resources.Clear();
            Application.Reset();
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour b in Scene.Behaviours())
            {
                if (b.m_Started && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                {
                    Scene.Call(b, method);
                }
            }
        }

        // Runs an action on the virtual clock, on a later frame (the Android stand-in answers this way).
        internal static void Later(Action action, float delay = 0f)
        {
            invokes.Add(new Timed { action = action, due = Time.time + delay, frame = Time.frameCount });
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            routines.Remove(r);
            if (!more)
            {
                return;
            }
            r.wait = r.body.Current;
            // A routine resumes on a later frame, except one waiting for the end of this frame.
            r.frame = Time.frameCount + (r.wait is WaitForEndOfFrame && s_InFrame && !s_EndOfFrame ? 0 : 1);
            if (r.wait is WaitForSeconds s)
            {
                s.m_Until = Time.time + s.m_Seconds;
            }
            routines.Add(r);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame > Time.frameCount || (r.wait is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if ((r.wait is WaitForSeconds s && s.m_Until > Time.time) || (r.wait is WWW w && !w.isDone))
                {
                    continue;
                }
                Step(r);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float realDelta)
        {
            frameCount++;
            deltaTime = realDelta * timeScale;
            time += deltaTime;
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;
        internal float m_Until;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
