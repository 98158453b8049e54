// Plain stand-in of the Unity engine for this .NET build: the player loop. Step advances Time, wakes
// (Awake), starts (Start) and updates (Update) the enabled MonoBehaviours of active objects in the scene and
// resumes coroutines. PrintScreen writes the active objects as indented text; Run plays frames while reading
// typed commands (click / doubleclick / drag / press / release / type / wait / pause / resume / screen / quit).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class FrameLoop
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> sRoots = new List<GameObject>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> sMethods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        // Set whenever something shown on the screen may have changed.
        public static bool Dirty;
        // The last exception that a message, coroutine or command threw (Unity logs these and goes on).
        public static Exception LastException;

        // The parentless objects of the scene (loaded views are outside it).
        public static GameObject[] Roots { get { return sRoots.ToArray(); } }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (sMethods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            sMethods[key] = m;
            return m;
        }

        static object Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while ((object)t.mParent != null) t = t.mParent;
            return !t.gameObject.mPrefab && !go.mDestroyed;
        }

        // Runs Awake once on the components of go and its children once they are active in the scene.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || !InScene(go)) return;
            WakeTree(go);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.mActiveSelf) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.mAwoken || mb.mDestroyed) continue;
                mb.mAwoken = true;
                // Only Awake is sent on waking; Unity also calls OnEnable on each enabled script
                // right after its Awake, which this stub never does.
                Call(mb, "Awake");
            }
            foreach (Transform child in go.transform.mChildren.ToArray()) WakeTree(child.gameObject);
        }

        // As in Unity, code after an await resumes on the main thread, in the next Step.
        sealed class MainThreadContext : SynchronizationContext
        {
            public readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> Posted
                = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state)
            {
                Posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }
        }
        static readonly MainThreadContext sContext = new MainThreadContext();

        public static void Step(float deltaTime)
        {
            SynchronizationContext.SetSynchronizationContext(sContext);
            KeyValuePair<SendOrPostCallback, object> posted;
            while (sContext.Posted.TryDequeue(out posted)) posted.Key(posted.Value);
            Time.Advance(deltaTime);
            foreach (GameObject root in sRoots.ToArray()) UpdateTree(root);
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mDone) continue;
                if (co.mOwner.mDestroyed || !co.mOwner.gameObject.activeInHierarchy) co.mDone = true;
                else if (Ready(co)) Resume(co);
            }
            sCoroutines.RemoveAll(co => co.mDone);
        }

        static void UpdateTree(GameObject go)
        {
            if (!go.mActiveSelf || go.mDestroyed) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || !mb.mAwoken || !mb.enabled || mb.mDestroyed || !go.mActiveSelf) continue;
                if (!mb.mStarted)
                {
                    mb.mStarted = true;
                    IEnumerator routine = Call(mb, "Start") as IEnumerator;
                    if (routine != null) StartCoroutine(mb, routine, null);
                }
                // Update is the only per-frame message here; unlike Unity, FixedUpdate and
                // LateUpdate are never called.
                Call(mb, "Update");
            }
            foreach (Transform child in go.transform.mChildren.ToArray()) UpdateTree(child.gameObject);
        }

        // Unity runs a new coroutine at once up to its first yield; it cannot start on an inactive object.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.mOwner = owner;
            co.mRoutine = routine;
            co.mName = name;
            co.mStack.Push(routine);
            sCoroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (Coroutine co in sCoroutines)
            {
                if (co.mOwner == owner && (which == null || which == co.mRoutine || (which is string && (string)which == co.mName))) co.mDone = true;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount < co.mResumeFrame) return false;
            if (co.mWait is WaitForSeconds) return Time.time >= co.mResumeTime;
            if (co.mWait is AsyncOperation) return ((AsyncOperation)co.mWait).isDone;
            if (co.mWait is Coroutine) return ((Coroutine)co.mWait).mDone;
            return true;
        }

        // Steps the innermost routine to its next yield; a yielded IEnumerator runs nested.
        static void Resume(Coroutine co)
        {
            while (!co.mDone)
            {
                if (co.mStack.Count == 0) { co.mDone = true; return; }
                IEnumerator top = co.mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.mDone = true; return; }
                if (!more) { co.mStack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.mStack.Push((IEnumerator)y); continue; }
                co.mWait = y;
                co.mResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds) co.mResumeTime = Time.time + ((WaitForSeconds)y).mSeconds;
                return;
            }
        }

        // ---- the screen ----

        public static void PrintScreen(TextWriter output)
        {
            Dirty = false;
            output.WriteLine("----- screen (frame " + Time.frameCount + ") -----");
            foreach (GameObject root in sRoots.ToArray()) PrintTree(root, 0, output);
            output.Flush();
        }

        static void PrintTree(GameObject go, int depth, TextWriter output)
        {
            if (!go.mActiveSelf) return;
            string line = new string(' ', depth * 2) + go.name;
            Selectable sel = go.GetComponent<Selectable>();
            InputField input = sel as InputField;
            Text text = go.GetComponent<Text>();
            if ((object)input != null) line += " [input \"" + input.text + "\"]";
            else if ((object)sel != null)
            {
                Text label = go.GetComponentInChildren<Text>();
                line += " [button \"" + ((object)label != null ? label.text : "") + "\"" + (sel.interactable && sel.enabled ? "" : " disabled") + "]";
            }
            else if ((object)text != null) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
            output.WriteLine(line);
            foreach (Transform child in go.transform.mChildren) PrintTree(child.gameObject, depth + 1, output);
        }

        // A path is slash-separated object names; its first name is a root, or else any active object;
        // a name may end in #n to pick the n-th active one of that name.
        public static GameObject Find(string path)
        {
            string[] names = path.Trim('/').Split('/');
            GameObject go = null;
            foreach (GameObject root in sRoots)
            {
                if (root.mActiveSelf && root.name == names[0]) { go = root; break; }
            }
            if ((object)go == null)
            {
                foreach (GameObject root in sRoots)
                {
                    go = FindActive(root, names[0], true);
                    if ((object)go != null) break;
                }
            }
            for (int i = 1; i < names.Length && (object)go != null; i++) go = FindActive(go, names[i], false);
            return go;
        }

        // "Name#2" is the second active child of that name (copies of one template share their name).
        static GameObject FindActive(GameObject go, string name, bool deep)
        {
            int skip = 0, mark = name.LastIndexOf('#');
            if (mark > 0 && int.TryParse(name.Substring(mark + 1), out skip)) { name = name.Substring(0, mark); skip--; }
            foreach (Transform child in go.transform.mChildren)
            {
                if (child.gameObject.mActiveSelf && child.name == name && skip-- <= 0) return child.gameObject;
            }
            if (deep)
            {
                foreach (Transform child in go.transform.mChildren)
                {
                    GameObject found = child.gameObject.mActiveSelf ? FindActive(child.gameObject, name, true) : null;
                    if ((object)found != null) return found;
                }
            }
            return null;
        }

        // ---- typed input ----

        // Steps frames in real time (FrameTime each) and runs the typed commands; ends on quit, at the end of
        // the input, or when Application.Quit was called.
        public static void Run(TextReader input, TextWriter output)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string l;
                while ((l = input.ReadLine()) != null) lines.Add(l);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            Stopwatch clock = Stopwatch.StartNew();
            long frames = 0;
            float waitLeft = 0, sincePrint = 0;
            while (!Application.QuitRequested)
            {
                string line;
                if (waitLeft <= 0 && lines.TryTake(out line))
                {
                    if (!Command(line.Trim(), output, ref waitLeft)) break;
                    if (waitLeft <= 0 && Dirty) { PrintScreen(output); sincePrint = 0; }
                }
                else if (waitLeft <= 0 && lines.IsCompleted) break;
                Step(FrameTime);
                frames++;
                sincePrint += FrameTime;
                if (waitLeft > 0)
                {
                    waitLeft -= FrameTime;
                    if (waitLeft <= 0 && Dirty) { PrintScreen(output); sincePrint = 0; }
                }
                else if (Dirty && sincePrint >= 1f) { PrintScreen(output); sincePrint = 0; }
                long ahead = (long)(frames * FrameTime * 1000) - clock.ElapsedMilliseconds;
                if (ahead > 0) Thread.Sleep((int)ahead);
            }
        }

        // As in Unity when the application goes to the background (pause) or comes back (resume):
        // OnApplicationPause(bool) on the MonoBehaviours of active objects.
        static void Pause(GameObject go, bool pause)
        {
            if (!go.mActiveSelf || go.mDestroyed) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                MethodInfo m = (object)mb == null || mb.mDestroyed ? null : mb.GetType().GetMethod("OnApplicationPause",
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(bool) }, null);
                if (m == null) continue;
                try { m.Invoke(mb, new object[] { pause }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            foreach (Transform child in go.transform.mChildren.ToArray()) Pause(child.gameObject, pause);
        }

        // Runs one typed command at once, as Run would, stepping the frames of a wait.
        public static void Execute(string line, TextWriter output)
        {
            float waitLeft = 0;
            Command(line.Trim(), output, ref waitLeft);
            for (; waitLeft > 0; waitLeft -= FrameTime) Step(FrameTime);
        }

        // As Unity's EventSystem: calls the handler T on the enabled components of go that have it; false if none has.
        static bool Send<T>(GameObject go, Action<T> call) where T : class
        {
            bool sent = false;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!(c is T) || ((object)mb != null && !mb.enabled)) continue;
                sent = true;
                call(c as T);
            }
            return sent;
        }

        static bool Command(string line, TextWriter output, ref float waitLeft)
        {
            string[] parts = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            GameObject go = parts.Length > 1 ? Find(parts[1]) : null;
            try
            {
                switch (parts[0])
                {
                    case "quit":
                        return false;
                    case "screen":
                        PrintScreen(output);
                        return true;
                    case "wait":
                        waitLeft = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : FrameTime;
                        return true;
                    case "click":
                        Button button = (object)go != null ? go.GetComponent<Button>() : null;
                        if ((object)button == null && (object)go != null && Send<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData { clickCount = 1 }))) return true;
                        if ((object)button == null || !button.enabled || !button.interactable) output.WriteLine("cannot click: " + line);
                        else button.onClick.Invoke();
                        return true;
                    case "doubleclick":
                        if ((object)go == null || !Send<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData { clickCount = 2 }))) output.WriteLine("cannot doubleclick: " + line);
                        return true;
                    case "drag":
                        // begin-drag and one drag step on the source, enter and drop on the target, end-drag on the source
                        GameObject target = parts.Length > 2 ? Find(parts[2]) : null;
                        PointerEventData data = new PointerEventData { pointerDrag = go };
                        if ((object)go == null || (object)target == null || !Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data))) { output.WriteLine("cannot drag: " + line); return true; }
                        Send<IDragHandler>(go, h => h.OnDrag(data));
                        Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
                        Send<IDropHandler>(target, h => h.OnDrop(data));
                        Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
                        return true;
                    case "press":
                        // the pointer goes down on the object and stays there until "release"
                        if ((object)go == null || !Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()))) output.WriteLine("cannot press: " + line);
                        return true;
                    case "release":
                        if ((object)go == null || !Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()))) output.WriteLine("cannot release: " + line);
                        return true;
                    case "pause":
                    case "resume":
                        foreach (GameObject root in sRoots.ToArray()) Pause(root, parts[0] == "pause");
                        return true;
                    case "type":
                        InputField field = (object)go != null ? go.GetComponent<InputField>() : null;
                        if ((object)field == null || !field.interactable) { output.WriteLine("cannot type: " + line); return true; }
                        field.text = parts.Length > 2 ? parts[2] : "";
                        field.onEndEdit.Invoke(field.text);
                        return true;
                }
                output.WriteLine("unknown command: " + line + "  (click <path> | doubleclick <path> | drag <path> <targetPath> | press <path> | release <path> | type <path> <text> | wait <seconds> | pause | resume | screen | quit)");
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }
}
