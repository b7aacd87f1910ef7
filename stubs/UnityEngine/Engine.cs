// Stand-in for Unity's player loop: the host-facing frame loop that runs messages, invokes, coroutines and destroys on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-6;

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string methodName;
            public MethodInfo method;
            public double due;
            public float repeat;
            public long seq;
            public bool finished;
        }

        class PendingDestroy
        {
            public Object target;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly List<Action> endOfFrameActions = new List<Action>();
        static bool buildingScene;
        static int suspended;
        static long nextInvokeSeq;
        static bool inEndOfFramePass;

        internal static double now;
        internal static int frame;

        public static int frameRate = 30;

        public static List<GameObject> AllObjects
        {
            get { return objects.FindAll(go => !go.destroyed); }
        }

        /// <summary>
        /// Sends only Start, Update and OnGUI. There is no FixedUpdate or LateUpdate, and OnGUI
        /// runs once per frame, whereas Unity calls it for each GUI event such as layout and
        /// repaint.
        /// </summary>
        public static void Step()
        {
            frame++;
            // Time moves by a fixed step, not by real frame time as in Unity: at the default 30
            // frames per second each Step adds about 0.0333 seconds, so Run(1f) makes 30 Steps,
            // with the epsilon keeping rounding from adding a thirty-first.
            now += 1.0 / frameRate;
            Input.BeginFrame();

            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && c.enabledNotified && !c.started)
                {
                    c.started = true;
                    Messages.Send(c, "Start");
                }
            }
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && c.started && c.enabledNotified)
                    Messages.Send(c, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            GUI.BeginPass();
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && c.started && c.enabledNotified)
                    Messages.Send(c, "OnGUI");
            }
            GUI.EndPass();
            RunCoroutines(true);
            RunDestroys();
            RunEndOfFrameActions();
            RunDestroys();

            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            double target = now + seconds;
            while (now < target - Epsilon)
                Step();
        }

        public static void BeginScene()
        {
            buildingScene = true;
        }

        public static void EndScene()
        {
            buildingScene = false;
            foreach (GameObject go in objects.ToArray())
                RefreshObject(go);
        }

        // Runs the action once at the end of the current frame, after the frame's destroys.
        public static void EndOfFrame(Action action)
        {
            endOfFrameActions.Add(action);
        }

        /// <summary>
        /// Sends only OnApplicationQuit; unlike quitting in Unity, no OnDisable or OnDestroy
        /// follows and the objects stay loaded.
        /// </summary>
        public static void Quit()
        {
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed)
                    Messages.Send(c, "OnApplicationQuit");
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Coroutine co in coroutines)
                co.finished = true;
            objects.Clear();
            components.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            endOfFrameActions.Clear();
            buildingScene = false;
            suspended = 0;
            nextInvokeSeq = 0;
            inEndOfFramePass = false;
            now = 0;
            frame = 0;
            frameRate = 30;
            Input.ResetState();
            GUI.ResetState();
            AudioListener.volume = 1f;
            PlayerPrefs.Unload();
        }

        // Activation bookkeeping: messages follow the difference between what a component should be and what it was told.

        internal static void Suspend()
        {
            suspended++;
        }

        internal static void Resume()
        {
            suspended--;
        }

        internal static void RefreshComponent(Component c)
        {
            if (buildingScene || suspended > 0 || c.destroyed)
                return;
            if (!c.awoken && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                Messages.Send(c, "Awake");
            }
            if (c.destroyed || !c.awoken)
                return;
            bool wanted = c.gameObject.activeInHierarchy && c.IsEnabled();
            if (wanted && !c.enabledNotified)
            {
                c.enabledNotified = true;
                Messages.Send(c, "OnEnable");
            }
            else if (!wanted && c.enabledNotified)
            {
                c.enabledNotified = false;
                Messages.Send(c, "OnDisable");
            }
        }

        internal static void RefreshObject(GameObject go)
        {
            if (buildingScene || suspended > 0 || go.destroyed)
                return;
            if (!go.activeInHierarchy)
            {
                foreach (Coroutine co in coroutines)
                {
                    if (ReferenceEquals(co.owner.gameObject, go))
                        co.finished = true;
                }
            }
            foreach (Component c in go.components.ToArray())
                RefreshComponent(c);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (buildingScene || suspended > 0)
                return;
            RefreshObject(go);
            foreach (Transform child in go.transform.children.ToArray())
                RefreshTree(child.gameObject);
        }

        // Invoke

        internal static void ScheduleInvoke(MonoBehaviour target, string methodName, float time, float repeat)
        {
            if (target.destroyed)
                return;
            MethodInfo method = Messages.FindMethod(target.GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry
            {
                target = target,
                methodName = methodName,
                method = method,
                due = now + time,
                repeat = repeat,
                seq = nextInvokeSeq++
            });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.target, target) && (methodName == null || e.methodName == methodName))
                    e.finished = true;
            }
            invokes.RemoveAll(e => e.finished);
        }

        // Due invokes run in order of due time; those scheduled during this pass wait for the next frame,
        // repeating ones catch up within the pass.
        static void RunInvokes()
        {
            long passStart = nextInvokeSeq;
            while (true)
            {
                List<InvokeEntry> due = invokes.FindAll(e => e.seq < passStart && e.due <= now + Epsilon);
                if (due.Count == 0)
                    break;
                due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
                foreach (InvokeEntry e in due)
                {
                    if (e.finished)
                        continue;
                    if (e.repeat > 0f)
                        e.due += e.repeat;
                    else
                        e.finished = true;
                    Messages.Call(e.target, e.method);
                }
                invokes.RemoveAll(e => e.finished);
            }
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                    co.finished = true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.finished)
            {
                if (co.stack.Count == 0)
                {
                    co.finished = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.finished = true;
                    return;
                }
                if (co.finished)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.WaitFor(top.Current, frame, now, inEndOfFramePass);
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            inEndOfFramePass = endOfFrame;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished)
                    continue;
                bool ready = endOfFrame ? co.IsReadyAtEndOfFrame(frame) : co.IsReady(frame, now + Epsilon);
                if (ready)
                    Advance(co);
            }
            inEndOfFramePass = false;
            coroutines.RemoveAll(co => co.finished);
        }

        // Destroy

        internal static void ScheduleDestroy(Object target, float t)
        {
            if (target is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            destroys.Add(new PendingDestroy { target = target, due = now + t });
        }

        /// <summary>
        /// Destruction that is due this frame takes effect only here, after OnGUI and the
        /// end-of-frame coroutines, so an object destroyed during Update still receives this
        /// frame's OnGUI; Unity carries out destruction before rendering.
        /// </summary>
        static void RunDestroys()
        {
            while (true)
            {
                int index = destroys.FindIndex(d => d.due <= now + Epsilon);
                if (index < 0)
                    break;
                Object target = destroys[index].target;
                destroys.RemoveAt(index);
                DestroyNow(target);
            }
        }

        static void RunEndOfFrameActions()
        {
            Action[] actions = endOfFrameActions.ToArray();
            endOfFrameActions.Clear();
            foreach (Action action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            if (target is GameObject go)
                DestroyGameObject(go);
            else if (target is Component c)
                DestroyComponent(c);
            else
                target.destroyed = true;
        }

        static void DestroyGameObject(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(root, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                    SendDisable(c);
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.awoken && !c.destroyed)
                        Messages.Send(c, "OnDestroy");
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                    Forget(c);
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.Detach();
        }

        static void DestroyComponent(Component c)
        {
            SendDisable(c);
            if (c.awoken)
                Messages.Send(c, "OnDestroy");
            c.gameObject.components.Remove(c);
            Forget(c);
        }

        static void SendDisable(Component c)
        {
            if (c.enabledNotified && !c.destroyed)
            {
                c.enabledNotified = false;
                Messages.Send(c, "OnDisable");
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                CancelInvokes(mb, null);
                StopCoroutines(mb);
            }
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
                CollectTree(child.gameObject, tree);
        }
    }
}
