// Stand-in for the Unity engine's player loop: object lifecycle, messages, coroutines, invokes, scene
// loading, triggers and renderer visibility (engine not available here). The host drives it (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's state and frame. A frame: pending scene load → input → Start → Update → coroutines →
    /// invokes → tweens → LateUpdate → triggers and visibility → end-of-frame coroutines → destroys → time.
    /// </summary>
    internal static class Engine
    {
        /// <summary>
        /// Each frame moves game time forward by this fixed step times timeScale, and unscaled time
        /// by the step alone, however long the frame really took. Unity measures real elapsed time
        /// instead, so its deltaTime varies from frame to frame. Here it stays constant: at
        /// timeScale 1, thirty frames always make exactly one second of game time.
        /// </summary>
        internal const float k_FrameTime = 1f / 30f;
        private const double k_TimeEpsilon = 1e-6;

        private static readonly List<GameObject> m_Roots = new List<GameObject>();
        private static readonly List<GameObject> m_Assets = new List<GameObject>();
        private static readonly List<MonoBehaviour> m_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> m_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> m_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, double>> m_Destroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<Collider> m_Colliders = new List<Collider>();
        private static readonly List<Renderer> m_Renderers = new List<Renderer>();
        internal static readonly List<Camera> Cameras = new List<Camera>();
        private static HashSet<long> m_Overlaps = new HashSet<long>();
        private static readonly Dictionary<int, KeyValuePair<string, Action>> m_Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        private static readonly List<KeyValuePair<int, AsyncOperation>> m_PendingLoads = new List<KeyValuePair<int, AsyncOperation>>();
        private static readonly Dictionary<string, Func<Object>> m_ResourceMakers = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> m_Resources = new Dictionary<string, Object>();
        private static int m_CreatingAsset;
        private static int m_WakeSuspended;
        private static bool m_HasDestroyed;
        private static int m_SceneIndex = -1;
        private static string m_SceneName = string.Empty;

        internal static bool IsCreatingAsset
        {
            get { return m_CreatingAsset > 0; }
        }

        internal static bool IsWakeSuspended
        {
            get { return m_WakeSuspended > 0; }
        }

        internal static int SceneIndex
        {
            get { return m_SceneIndex; }
        }

        internal static string SceneName
        {
            get { return m_SceneName; }
        }

        #region Hierarchy
        internal static void AddRoot(GameObject i_GameObject)
        {
            (i_GameObject.m_IsAsset ? m_Assets : m_Roots).Add(i_GameObject);
        }

        internal static void RemoveRoot(GameObject i_GameObject)
        {
            (i_GameObject.m_IsAsset ? m_Assets : m_Roots).Remove(i_GameObject);
        }

        /// <summary>UI components live on a RectTransform (Unity's UI types require one).</summary>
        internal static bool NeedsRectTransform(Type i_Type)
        {
            return i_Type.Namespace == "UnityEngine.UI" || i_Type == typeof(Canvas);
        }

        internal static void SuspendWake(int i_Change)
        {
            m_WakeSuspended += i_Change;
        }

        /// <summary>Active, live objects of the loaded scenes, depth first, skipping inactive branches.</summary>
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = m_Roots.Count - 1; i >= 0; i--)
            {
                stack.Push(m_Roots[i].m_Transform);
            }

            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                GameObject gameObject = t.m_GameObject;
                if (!gameObject.m_ActiveSelf || gameObject.m_IsDestroyed)
                {
                    continue;
                }

                yield return gameObject;
                for (int i = t.m_Children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t.m_Children[i]);
                }
            }
        }

        internal static GameObject FindGameObject(Predicate<GameObject> i_Match)
        {
            foreach (GameObject gameObject in ActiveObjects())
            {
                if (i_Match(gameObject))
                {
                    return gameObject;
                }
            }

            return null;
        }

        internal static Object FindObjectOfType(Type i_Type)
        {
            foreach (GameObject gameObject in ActiveObjects())
            {
                if (i_Type.IsInstanceOfType(gameObject))
                {
                    return gameObject;
                }

                foreach (Component component in gameObject.m_Components)
                {
                    if (i_Type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }

            return null;
        }
        #endregion

        #region Wake and sleep
        internal static void OnComponentAdded(Component i_Component)
        {
            GameObject gameObject = i_Component.m_GameObject;
            if (m_WakeSuspended == 0 && !gameObject.m_IsAsset && gameObject.activeInHierarchy)
            {
                wakeComponent(i_Component);
            }
        }

        internal static void OnActiveChanged(GameObject i_GameObject, bool i_WasActive)
        {
            bool isActive = i_GameObject.activeInHierarchy;
            if (isActive == i_WasActive || i_GameObject.m_IsAsset)
            {
                return;
            }

            if (!isActive)
            {
                sleepTree(i_GameObject);
            }
            else if (m_WakeSuspended == 0)
            {
                WakeTree(i_GameObject);
            }
        }

        internal static void OnEnabledChanged(Behaviour i_Behaviour)
        {
            if (i_Behaviour.enabled)
            {
                enable(i_Behaviour);
            }
            else
            {
                disable(i_Behaviour);
            }
        }

        /// <summary>Wakes every component of this active branch not woken yet (Awake, then OnEnable), in hierarchy order.</summary>
        internal static void WakeTree(GameObject i_GameObject)
        {
            foreach (Component component in i_GameObject.m_Components.ToArray())
            {
                if (!i_GameObject.activeInHierarchy)
                {
                    return;
                }

                if (!component.m_IsDestroyed)
                {
                    wakeComponent(component);
                }
            }

            foreach (Transform child in i_GameObject.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && i_GameObject.activeInHierarchy)
                {
                    WakeTree(child.m_GameObject);
                }
            }
        }

        private static void wakeComponent(Component i_Component)
        {
            if (!i_Component.m_IsAwake)
            {
                i_Component.m_IsAwake = true;
                switch (i_Component)
                {
                    case Collider collider:
                        m_Colliders.Add(collider);
                        break;
                    case Renderer renderer:
                        m_Renderers.Add(renderer);
                        break;
                    case Camera camera:
                        Cameras.Add(camera);
                        break;
                    case MonoBehaviour behaviour:
                        Messages messages = Messages.For(behaviour.GetType());
                        behaviour.m_Update = messages.Bind(messages.Update, behaviour);
                        behaviour.m_LateUpdate = messages.Bind(messages.LateUpdate, behaviour);
                        m_Behaviours.Add(behaviour);
                        Call(behaviour, messages.Awake, null);
                        break;
                }
            }

            if (i_Component is Behaviour asBehaviour)
            {
                enable(asBehaviour);
            }
        }

        private static void enable(Behaviour i_Behaviour)
        {
            if (i_Behaviour.m_IsEnabledSent || !i_Behaviour.m_IsAwake || !i_Behaviour.isActiveAndEnabled)
            {
                return;
            }

            i_Behaviour.m_IsEnabledSent = true;
            if (i_Behaviour is MonoBehaviour behaviour)
            {
                if (!behaviour.m_IsStarted && !behaviour.m_IsStartQueued)
                {
                    behaviour.m_IsStartQueued = true;
                    m_PendingStart.Add(behaviour);
                }

                Call(behaviour, Messages.For(behaviour.GetType()).OnEnable, null);
            }
        }

        private static void disable(Behaviour i_Behaviour)
        {
            if (!i_Behaviour.m_IsEnabledSent)
            {
                return;
            }

            i_Behaviour.m_IsEnabledSent = false;
            if (i_Behaviour is MonoBehaviour behaviour)
            {
                Call(behaviour, Messages.For(behaviour.GetType()).OnDisable, null);
            }
        }

        /// <summary>The branch left the active hierarchy: OnDisable, and its coroutines stop.</summary>
        private static void sleepTree(GameObject i_GameObject)
        {
            foreach (Component component in i_GameObject.m_Components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    disable(behaviour);
                }

                if (component is MonoBehaviour owner)
                {
                    StopCoroutines(owner);
                }
            }

            foreach (Transform child in i_GameObject.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    sleepTree(child.m_GameObject);
                }
            }
        }
        #endregion

        #region Destroy
        internal static void ScheduleDestroy(Object i_Object, float i_Delay)
        {
            m_Destroys.Add(new KeyValuePair<Object, double>(i_Object, Time.m_Time + i_Delay));
        }

        private static void runDestroys()
        {
            if (m_Destroys.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<Object, double> entry in m_Destroys.ToArray())
            {
                if (entry.Value <= Time.m_Time + k_TimeEpsilon)
                {
                    m_Destroys.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object i_Object)
        {
            if (i_Object.m_IsDestroyed)
            {
                return;
            }

            m_HasDestroyed = true;
            switch (i_Object)
            {
                case GameObject gameObject:
                    destroyGameObject(gameObject);
                    break;
                case Transform transform:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component component:
                    if (component is Behaviour behaviour)
                    {
                        disable(behaviour);
                    }

                    sendDestroy(component);
                    component.m_GameObject.RemoveComponent(component);
                    component.m_IsDestroyed = true;
                    break;
                default:
                    i_Object.m_IsDestroyed = true;
                    break;
            }
        }

        private static void destroyGameObject(GameObject i_GameObject)
        {
            if (i_GameObject.activeInHierarchy)
            {
                sleepTree(i_GameObject);
            }

            List<GameObject> branch = new List<GameObject>();
            collectBranch(i_GameObject, branch);
            foreach (GameObject gameObject in branch)
            {
                foreach (Component component in gameObject.m_Components.ToArray())
                {
                    sendDestroy(component);
                }
            }

            Transform parent = i_GameObject.m_Transform.m_Parent;
            if (parent == null)
            {
                RemoveRoot(i_GameObject);
            }
            else
            {
                parent.m_Children.Remove(i_GameObject.m_Transform);
            }

            foreach (GameObject gameObject in branch)
            {
                foreach (Component component in gameObject.m_Components)
                {
                    component.m_IsDestroyed = true;
                }

                gameObject.m_IsDestroyed = true;
            }
        }

        private static void collectBranch(GameObject i_GameObject, List<GameObject> i_Branch)
        {
            i_Branch.Add(i_GameObject);
            foreach (Transform child in i_GameObject.m_Transform.m_Children)
            {
                collectBranch(child.m_GameObject, i_Branch);
            }
        }

        private static void sendDestroy(Component i_Component)
        {
            if (i_Component is MonoBehaviour behaviour && behaviour.m_IsAwake && !behaviour.m_IsDestroyed)
            {
                StopCoroutines(behaviour);
                Call(behaviour, Messages.For(behaviour.GetType()).OnDestroy, null);
            }
        }

        /// <summary>Drops destroyed entries from the per-frame lists (once a frame, when something went).</summary>
        private static void compact()
        {
            if (!m_HasDestroyed)
            {
                return;
            }

            m_HasDestroyed = false;
            m_Behaviours.RemoveAll(i_Item => i_Item.m_IsDestroyed);
            m_Colliders.RemoveAll(i_Item => i_Item.m_IsDestroyed);
            m_Renderers.RemoveAll(i_Item => i_Item.m_IsDestroyed);
            Cameras.RemoveAll(i_Item => i_Item.m_IsDestroyed);
        }
        #endregion

        #region Messages
        /// <summary>Calls a message method, reporting an exception it throws as Unity does; returns its result.</summary>
        internal static object Call(MonoBehaviour i_Target, Messages.Handler i_Handler, object i_Argument)
        {
            if (i_Handler == null)
            {
                return null;
            }

            try
            {
                return i_Handler.Method.Invoke(i_Target, i_Handler.Arguments(i_Argument));
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return null;
        }

        /// <summary>Runs i_Action, reporting an exception it throws as Unity does.</summary>
        internal static void Safe(Action i_Action)
        {
            try
            {
                i_Action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Calls the method of that name on every behaviour of the object; true when one had it.</summary>
        internal static bool SendMessage(GameObject i_GameObject, string i_MethodName, object i_Value)
        {
            bool received = false;
            foreach (Component component in i_GameObject.m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_IsDestroyed)
                {
                    Messages.Handler handler = Messages.For(behaviour.GetType()).Find(i_MethodName, i_Value == null ? 0 : 1);
                    if (handler != null)
                    {
                        received = true;
                        Call(behaviour, handler, i_Value);
                    }
                }
            }

            return received;
        }

        /// <summary>Sends a lifecycle message to each awake behaviour whose object is active (OnApplicationQuit, OnLevelWasLoaded).</summary>
        internal static void SendToAll(Func<Messages, Messages.Handler> i_Message, object i_Argument, bool i_EnabledOnly)
        {
            foreach (MonoBehaviour behaviour in m_Behaviours.ToArray())
            {
                if (!behaviour.m_IsDestroyed && behaviour.m_GameObject.activeInHierarchy && (!i_EnabledOnly || behaviour.enabled))
                {
                    Call(behaviour, i_Message(Messages.For(behaviour.GetType())), i_Argument);
                }
            }
        }
        #endregion

        #region Coroutines and invokes
        internal static Coroutine StartCoroutine(MonoBehaviour i_Owner, IEnumerator i_Routine)
        {
            Coroutine coroutine = new Coroutine(i_Owner, i_Routine);
            m_Coroutines.Add(coroutine);
            advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour i_Owner)
        {
            foreach (Coroutine coroutine in m_Coroutines)
            {
                if (coroutine.m_Owner == (object)i_Owner)
                {
                    coroutine.m_IsDone = true;
                }
            }
        }

        private static void advance(Coroutine i_Coroutine)
        {
            bool hasMore;
            try
            {
                hasMore = i_Coroutine.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                hasMore = false;
            }

            if (!hasMore || i_Coroutine.m_IsDone)
            {
                i_Coroutine.m_IsDone = true;
                return;
            }

            object wait = i_Coroutine.m_Routine.Current;
            i_Coroutine.m_Wait = wait;
            i_Coroutine.m_WaitFrame = Time.m_FrameCount;
            if (wait is WaitForSeconds seconds)
            {
                i_Coroutine.m_WaitUntil = Time.m_Time + seconds.m_Seconds;
            }
            else if (wait is IEnumerator nested && !(wait is CustomYieldInstruction))
            {
                i_Coroutine.m_Wait = StartCoroutine(i_Coroutine.m_Owner, nested);
            }
        }

        private static bool isReady(Coroutine i_Coroutine, bool i_EndOfFrame)
        {
            object wait = i_Coroutine.m_Wait;
            if (wait is WaitForEndOfFrame || i_EndOfFrame)
            {
                return wait is WaitForEndOfFrame && i_EndOfFrame;
            }

            if (Time.m_FrameCount <= i_Coroutine.m_WaitFrame)
            {
                return false;
            }

            switch (wait)
            {
                case WaitForSeconds _:
                    return Time.m_Time + k_TimeEpsilon >= i_Coroutine.m_WaitUntil;
                case CustomYieldInstruction custom:
                    bool keepWaiting = true;
                    Safe(() => keepWaiting = custom.keepWaiting);
                    return !keepWaiting;
                case AsyncOperation operation:
                    return operation.isDone;
                case Coroutine other:
                    return other.m_IsDone;
                default:
                    return true;
            }
        }

        private static void runCoroutines(bool i_EndOfFrame)
        {
            if (m_Coroutines.Count == 0)
            {
                return;
            }

            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                if (coroutine.m_IsDone)
                {
                    continue;
                }

                if (coroutine.m_Owner.m_IsDestroyed || !coroutine.m_Owner.m_GameObject.activeInHierarchy)
                {
                    coroutine.m_IsDone = true;
                }
                else if (isReady(coroutine, i_EndOfFrame))
                {
                    advance(coroutine);
                }
            }

            m_Coroutines.RemoveAll(i_Coroutine => i_Coroutine.m_IsDone);
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public Messages.Handler Handler;
            public string Name;
            public double Due;
            public float Rate;
            public bool IsCancelled;
        }

        internal static void AddInvoke(MonoBehaviour i_Owner, string i_MethodName, float i_Time, float i_Rate)
        {
            Messages.Handler handler = Messages.For(i_Owner.GetType()).Find(i_MethodName, 0);
            if (handler == null)
            {
                Debug.LogError("Trying to Invoke method: " + i_Owner.GetType().Name + "." + i_MethodName + " couldn't be called.");
                return;
            }

            m_Invokes.Add(new InvokeEntry { Owner = i_Owner, Handler = handler, Name = i_MethodName, Due = Time.m_Time + i_Time, Rate = i_Rate });
        }

        internal static void CancelInvoke(MonoBehaviour i_Owner, string i_MethodName)
        {
            foreach (InvokeEntry entry in m_Invokes)
            {
                if (entry.Owner == (object)i_Owner && (i_MethodName == null || entry.Name == i_MethodName))
                {
                    entry.IsCancelled = true;
                }
            }
        }

        private static void runInvokes()
        {
            if (m_Invokes.Count == 0)
            {
                return;
            }

            foreach (InvokeEntry entry in m_Invokes.ToArray())
            {
                if (entry.IsCancelled || entry.Owner.m_IsDestroyed)
                {
                    entry.IsCancelled = true;
                }
                else if (Time.m_Time + k_TimeEpsilon >= entry.Due)
                {
                    if (entry.Rate > 0f)
                    {
                        entry.Due += entry.Rate;
                    }
                    else
                    {
                        entry.IsCancelled = true;
                    }

                    Call(entry.Owner, entry.Handler, null);
                }
            }

            m_Invokes.RemoveAll(i_Entry => i_Entry.IsCancelled);
        }
        #endregion

        #region Scenes and resources
        internal static void RegisterScene(int i_BuildIndex, string i_Name, Action i_Build)
        {
            m_Scenes[i_BuildIndex] = new KeyValuePair<string, Action>(i_Name, i_Build);
        }

        /// <summary>Queues a load for the start of the next frame; null (and an error) for an unknown scene.</summary>
        internal static AsyncOperation RequestLoad(int i_BuildIndex)
        {
            if (!m_Scenes.ContainsKey(i_BuildIndex))
            {
                Debug.LogError("Scene '" + i_BuildIndex + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }

            AsyncOperation operation = new AsyncOperation();
            m_PendingLoads.Add(new KeyValuePair<int, AsyncOperation>(i_BuildIndex, operation));
            return operation;
        }

        /// <summary>Unloads the scene (all but DontDestroyOnLoad roots), builds scene i_BuildIndex and wakes it.</summary>
        internal static void LoadNow(int i_BuildIndex, bool i_SendLevelWasLoaded)
        {
            if (!m_Scenes.TryGetValue(i_BuildIndex, out KeyValuePair<string, Action> scene))
            {
                Debug.LogError("Scene " + i_BuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }

            foreach (GameObject root in m_Roots.ToArray())
            {
                if (!root.m_DontDestroyOnLoad && !root.m_IsDestroyed)
                {
                    DestroyNow(root);
                }
            }

            m_SceneIndex = i_BuildIndex;
            m_SceneName = scene.Key;
            m_WakeSuspended++;
            try
            {
                scene.Value();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                m_WakeSuspended--;
            }

            foreach (GameObject root in m_Roots.ToArray())
            {
                if (root.m_ActiveSelf && !root.m_IsDestroyed)
                {
                    WakeTree(root);
                }
            }

            if (i_SendLevelWasLoaded)
            {
                SendToAll(i_Messages => i_Messages.OnLevelWasLoaded, i_BuildIndex, false);
            }
        }

        internal static void RegisterResource(string i_Path, Func<Object> i_Create)
        {
            m_ResourceMakers[i_Path] = i_Create;
            m_Resources.Remove(i_Path);
        }

        /// <summary>The resource at i_Path, made once by its registered maker (GameObjects made there are assets).</summary>
        internal static Object LoadResource(string i_Path)
        {
            if (m_Resources.TryGetValue(i_Path, out Object cached) && cached != null)
            {
                return cached;
            }

            if (!m_ResourceMakers.TryGetValue(i_Path, out Func<Object> create))
            {
                return null;
            }

            m_CreatingAsset++;
            try
            {
                cached = create();
            }
            finally
            {
                m_CreatingAsset--;
            }

            m_Resources[i_Path] = cached;
            return cached;
        }
        #endregion

        #region Frame
        internal static void RunFrame()
        {
            Time.m_FrameCount++;
            while (m_PendingLoads.Count > 0)
            {
                KeyValuePair<int, AsyncOperation> load = m_PendingLoads[0];
                m_PendingLoads.RemoveAt(0);
                LoadNow(load.Key, true);
                load.Value.m_IsDone = true;
            }

            Input.BeginFrame();
            runStarts();

            foreach (MonoBehaviour behaviour in m_Behaviours.ToArray())
            {
                if (behaviour.m_Update != null && behaviour.m_IsStarted && behaviour.isActiveAndEnabled)
                {
                    Safe(behaviour.m_Update);
                }
            }

            runCoroutines(false);
            runInvokes();
            Safe(() => DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime));

            foreach (MonoBehaviour behaviour in m_Behaviours.ToArray())
            {
                if (behaviour.m_LateUpdate != null && behaviour.m_IsStarted && behaviour.isActiveAndEnabled)
                {
                    Safe(behaviour.m_LateUpdate);
                }
            }

            compact();
            runTriggers();
            runVisibility();
            runCoroutines(true);
            runDestroys();
            compact();

            Input.EndFrame();
            Time.m_DeltaTime = k_FrameTime * Time.m_TimeScale;
            Time.m_Time += Time.m_DeltaTime;
            Time.m_UnscaledTime += k_FrameTime;
        }

        /// <summary>Start for each enabled behaviour not started yet (also those made by another's Start).</summary>
        private static void runStarts()
        {
            List<MonoBehaviour> notReady = new List<MonoBehaviour>();
            while (m_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = m_PendingStart.ToArray();
                m_PendingStart.Clear();
                foreach (MonoBehaviour behaviour in batch)
                {
                    if (behaviour.m_IsDestroyed || behaviour.m_IsStarted)
                    {
                        behaviour.m_IsStartQueued = false;
                    }
                    else if (!behaviour.isActiveAndEnabled)
                    {
                        notReady.Add(behaviour);
                    }
                    else
                    {
                        behaviour.m_IsStarted = true;
                        behaviour.m_IsStartQueued = false;
                        if (Call(behaviour, Messages.For(behaviour.GetType()).Start, null) is IEnumerator routine && behaviour.isActiveAndEnabled)
                        {
                            StartCoroutine(behaviour, routine);
                        }
                    }
                }
            }

            m_PendingStart.AddRange(notReady);
        }

        /// <summary>OnTriggerEnter for pairs (one a trigger, one side listening) that start to overlap.</summary>
        private static void runTriggers()
        {
            List<Collider> live = new List<Collider>();
            List<Collider> triggers = new List<Collider>();
            List<Collider> listeners = new List<Collider>();
            foreach (Collider collider in m_Colliders)
            {
                if (!collider.m_IsDestroyed && collider.enabled && collider.m_GameObject.activeInHierarchy)
                {
                    collider.m_IsListening = (collider.m_GameObject.MessageMask & Messages.k_Trigger) != 0;
                    collider.m_FrameBounds = null;
                    live.Add(collider);
                    if (collider.isTrigger)
                    {
                        triggers.Add(collider);
                    }

                    if (collider.m_IsListening)
                    {
                        listeners.Add(collider);
                    }
                }
            }

            HashSet<long> overlaps = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            if (triggers.Count > 0 && listeners.Count > 0)
            {
                foreach (Collider a in live)
                {
                    // A pair needs a trigger and a listener: a trigger that listens meets every collider.
                    List<Collider> others = a.isTrigger && a.m_IsListening ? live : a.isTrigger ? listeners : a.m_IsListening ? triggers : null;
                    if (others == null)
                    {
                        continue;
                    }

                    foreach (Collider b in others)
                    {
                        int idA = a.GetInstanceID(), idB = b.GetInstanceID();
                        long key = ((long)Math.Min(idA, idB) << 32) | (uint)Math.Max(idA, idB);
                        if (ReferenceEquals(a.m_GameObject, b.m_GameObject) || overlaps.Contains(key) || !a.FrameBounds.Intersects(b.FrameBounds))
                        {
                            continue;
                        }

                        overlaps.Add(key);
                        if (!m_Overlaps.Contains(key))
                        {
                            entered.Add(new KeyValuePair<Collider, Collider>(a, b));
                        }
                    }
                }
            }

            m_Overlaps = overlaps;
            foreach (KeyValuePair<Collider, Collider> pair in entered)
            {
                sendTrigger(pair.Key, pair.Value);
                sendTrigger(pair.Value, pair.Key);
            }
        }

        private static void sendTrigger(Collider i_Receiver, Collider i_Other)
        {
            GameObject gameObject = i_Receiver.m_GameObject;
            if (gameObject.activeInHierarchy && (gameObject.MessageMask & Messages.k_Trigger) != 0)
            {
                SendMessage(gameObject, "OnTriggerEnter", i_Other);
            }
        }

        /// <summary>OnBecameVisible / OnBecameInvisible when a renderer enters or leaves the main camera's viewport.</summary>
        private static void runVisibility()
        {
            // Visibility here is decided against Camera.main only, by whether the renderer's
            // transform position falls inside that camera's view. Unity instead counts a renderer
            // as visible when any camera sees its bounds, the editor's scene view included. So an
            // object whose pivot is off screen but whose mesh shows, or one seen only by a second
            // camera, is reported differently here.
            Camera camera = null;
            Camera.View view = default(Camera.View);
            bool cameraLooked = false;
            foreach (Renderer renderer in m_Renderers.ToArray())
            {
                GameObject gameObject = renderer.m_GameObject;
                if (renderer.m_IsDestroyed || (gameObject.MessageMask & Messages.k_Visibility) == 0)
                {
                    continue;
                }

                if (!cameraLooked)
                {
                    camera = Camera.main;
                    view = camera != null ? camera.GetView() : default(Camera.View);
                    cameraLooked = true;
                }

                bool isActive = gameObject.activeInHierarchy;
                bool isVisible = camera != null && isActive && renderer.enabled && view.Contains(renderer.transform.position);
                if (isVisible != renderer.m_IsVisible)
                {
                    renderer.m_IsVisible = isVisible;
                    if (isActive)
                    {
                        SendMessage(gameObject, isVisible ? "OnBecameVisible" : "OnBecameInvisible", null);
                    }
                }
            }
        }
        #endregion

        #region Quit and reset
        internal static void Quit()
        {
            SendToAll(i_Messages => i_Messages.OnApplicationQuit, null, false);
        }

        /// <summary>Destroys every object (scene, kept, assets) and forgets scenes, resources and pending work.</summary>
        internal static void Reset()
        {
            foreach (GameObject root in m_Roots.ToArray())
            {
                DestroyNow(root);
            }

            foreach (GameObject asset in m_Assets.ToArray())
            {
                DestroyNow(asset);
            }

            foreach (Object resource in m_Resources.Values)
            {
                if (resource != null)
                {
                    resource.m_IsDestroyed = true;
                }
            }

            m_Roots.Clear();
            m_Assets.Clear();
            m_Behaviours.Clear();
            m_PendingStart.Clear();
            m_Coroutines.Clear();
            m_Invokes.Clear();
            m_Destroys.Clear();
            m_Colliders.Clear();
            m_Renderers.Clear();
            Cameras.Clear();
            m_Overlaps.Clear();
            m_Scenes.Clear();
            m_PendingLoads.Clear();
            m_ResourceMakers.Clear();
            m_Resources.Clear();
            m_CreatingAsset = 0;
            m_WakeSuspended = 0;
            m_SceneIndex = -1;
            m_SceneName = string.Empty;
            Time.Reset();
            Input.Reset();
            Application.Reset();
        }
        #endregion
    }

    /// <summary>The message methods a behaviour type answers, looked up once per type (any access, base classes included).</summary>
    internal sealed class Messages
    {
        internal const int k_Trigger = 1;
        internal const int k_Visibility = 2;

        private static readonly Dictionary<Type, Messages> m_Cache = new Dictionary<Type, Messages>();
        private readonly Type m_Type;
        private readonly Dictionary<string, Handler> m_ByName = new Dictionary<string, Handler>();

        public readonly Handler Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
            OnLevelWasLoaded, OnApplicationQuit, OnGUI;
        public readonly int Mask;

        /// <summary>A message method and how to pass its argument.</summary>
        internal sealed class Handler
        {
            public readonly MethodInfo Method;
            private readonly Type m_Parameter;

            public Handler(MethodInfo i_Method)
            {
                Method = i_Method;
                ParameterInfo[] parameters = i_Method.GetParameters();
                m_Parameter = parameters.Length == 1 ? parameters[0].ParameterType : null;
            }

            public object[] Arguments(object i_Argument)
            {
                if (m_Parameter == null)
                {
                    return null;
                }

                if (i_Argument == null && m_Parameter.IsValueType)
                {
                    i_Argument = Activator.CreateInstance(m_Parameter);
                }

                return new[] { i_Argument };
            }
        }

        private Messages(Type i_Type)
        {
            m_Type = i_Type;
            Awake = Find("Awake", 0);
            OnEnable = Find("OnEnable", 0);
            Start = Find("Start", 0);
            Update = Find("Update", 0);
            LateUpdate = Find("LateUpdate", 0);
            OnDisable = Find("OnDisable", 0);
            OnDestroy = Find("OnDestroy", 0);
            OnLevelWasLoaded = Find("OnLevelWasLoaded", 1);
            OnApplicationQuit = Find("OnApplicationQuit", 0);
            OnGUI = Find("OnGUI", 0);
            Mask = (Find("OnTriggerEnter", 1) != null ? k_Trigger : 0)
                | (Find("OnBecameVisible", 0) != null || Find("OnBecameInvisible", 0) != null ? k_Visibility : 0);
        }

        public static Messages For(Type i_Type)
        {
            if (!m_Cache.TryGetValue(i_Type, out Messages messages))
            {
                messages = new Messages(i_Type);
                m_Cache[i_Type] = messages;
            }

            return messages;
        }

        /// <summary>The most derived method of that name with at most one parameter, preferring i_Parameters of them.</summary>
        public Handler Find(string i_Name, int i_Parameters)
        {
            string key = i_Name + "/" + i_Parameters;
            if (m_ByName.TryGetValue(key, out Handler handler))
            {
                return handler;
            }

            MethodInfo best = null;
            for (Type type = m_Type; type != null && type != typeof(MonoBehaviour) && best == null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = method.Name == i_Name && !method.IsGenericMethodDefinition ? method.GetParameters().Length : -1;
                    if (count == i_Parameters || (count >= 0 && count <= 1 && best == null))
                    {
                        best = method;
                        if (count == i_Parameters)
                        {
                            break;
                        }
                    }
                }
            }

            handler = best != null ? new Handler(best) : null;
            m_ByName[key] = handler;
            return handler;
        }

        /// <summary>A fast call of a no-argument message (Update, LateUpdate), or null when there is none.</summary>
        public Action Bind(Handler i_Handler, MonoBehaviour i_Target)
        {
            if (i_Handler == null)
            {
                return null;
            }

            Delegate bound = i_Handler.Method.ReturnType == typeof(void) && i_Handler.Method.GetParameters().Length == 0
                ? Delegate.CreateDelegate(typeof(Action), i_Target, i_Handler.Method, false)
                : null;
            return bound as Action ?? (() => Engine.Call(i_Target, i_Handler, null));
        }
    }
}
