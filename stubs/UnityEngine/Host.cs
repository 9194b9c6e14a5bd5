// Stand-in for the Unity player that hosts the game (engine not available here): the example and the
// tests register the scenes and resources, step frames, pass a player's touches and read the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>The host's side of the engine stand-in.</summary>
    public static class Host
    {
        private static readonly object m_LinesLock = new object();

        /// <summary>The folder Application.persistentDataPath returns.</summary>
        public static string PersistentDataPath;

        /// <summary>Every console line printed so far (Debug.Log*, Say).</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>Raised by Reset(); every stand-in with static state clears it then.</summary>
        public static event Action Resetting;

        /// <summary>True once Application.Quit was called (the host should stop).</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>Prints one console line and keeps it in Lines.</summary>
        public static void Say(string i_Line)
        {
            lock (m_LinesLock)
            {
                Console.WriteLine(i_Line);
                Lines.Add(i_Line);
            }
        }

        /// <summary>Registers scene i_BuildIndex; i_Build creates its root GameObjects while it loads.</summary>
        public static void RegisterScene(int i_BuildIndex, string i_Name, Action i_Build)
        {
            Engine.RegisterScene(i_BuildIndex, i_Name, i_Build);
        }

        /// <summary>Registers what Resources.Load(i_Path) gives; made once, GameObjects made by it are assets.</summary>
        public static void RegisterResource(string i_Path, Func<Object> i_Create)
        {
            Engine.RegisterResource(i_Path, i_Create);
        }

        /// <summary>Loads scene 0, then steps one frame.</summary>
        public static void Start()
        {
            Engine.LoadNow(0, false);
            Step(1);
        }

        /// <summary>Runs i_Frames frames of 1/30 s.</summary>
        public static void Step(int i_Frames = 1)
        {
            for (int i = 0; i < i_Frames; i++)
            {
                Engine.RunFrame();
            }
        }

        /// <summary>Steps frames for i_Seconds of unscaled time.</summary>
        public static void Wait(float i_Seconds)
        {
            Step((int)Math.Ceiling(i_Seconds / Engine.k_FrameTime - 1e-3));
        }

        /// <summary>A touch: the "Jump" button and mouse button 0 are down in the next frame, which is stepped.</summary>
        public static void Tap()
        {
            Input.m_PendingTap = true;
            Step(1);
        }

        /// <summary>i_Key is down in the next frame, which is stepped.</summary>
        public static void PressKey(KeyCode i_Key)
        {
            Input.m_PendingKeys.Add(i_Key);
            Step(1);
        }

        /// <summary>
        /// Clicks the active on-screen object called i_Name (or "Parent/Child"): pointer down, up and click
        /// to its enabled handlers, while an EventSystem is enabled; steps one frame. False if nothing was clicked.
        /// </summary>
        public static bool Click(string i_Name)
        {
            bool isClicked = sendPointer(i_Name, 0f, true);
            Step(1);
            return isClicked;
        }

        /// <summary>A vertical drag of i_Pixels on the object called i_Name: begin, drag and end handlers; steps one frame.</summary>
        public static bool Drag(string i_Name, float i_Pixels)
        {
            bool isDragged = sendPointer(i_Name, i_Pixels, false);
            Step(1);
            return isDragged;
        }

        /// <summary>
        /// What a player sees, one item a line: on-screen UI Texts, "[button] Name" (with " (disabled)"),
        /// "[image] SpriteName" for Images that show a sprite,
        /// "[world] text" for TextMeshes, "[gui] text" for OnGUI labels and "[player] (x, y, z) viewport (x, y)".
        /// </summary>
        public static string PrintScreen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject gameObject in Engine.ActiveObjects())
            {
                foreach (Component component in gameObject.m_Components)
                {
                    string line = null;
                    if (component is Text text && text.enabled && !string.IsNullOrEmpty(text.text) && isOnScreen(gameObject))
                    {
                        line = text.text;
                    }
                    else if (component is Button button && button.enabled && isOnScreen(gameObject))
                    {
                        line = "[button] " + gameObject.name + (button.IsInteractable() ? string.Empty : " (disabled)");
                    }
                    else if (component is Image image && image.enabled && image.sprite != null && isOnScreen(gameObject))
                    {
                        line = "[image] " + image.sprite.name;
                    }
                    else if (component is TextMesh mesh && !string.IsNullOrEmpty(mesh.text) && gameObject.layer != LayerMask.NameToLayer("Hidden")
                        && gameObject.transform.lossyScale.x * gameObject.transform.lossyScale.y != 0f)
                    {
                        line = "[world] " + mesh.text;
                    }

                    if (line != null)
                    {
                        screen.AppendLine(oneLine(line));
                    }
                }
            }

            foreach (string label in GUI.Capture())
            {
                screen.AppendLine("[gui] " + oneLine(label));
            }

            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                Vector3 position = player.transform.position;
                Vector3 viewport = Camera.main.WorldToViewportPoint(position);
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "[player] ({0:F2}, {1:F2}, {2:F2}) viewport ({3:F2}, {4:F2})",
                    position.x, position.y, position.z, viewport.x, viewport.y));
            }

            return screen.ToString();
        }

        /// <summary>Destroys everything (scene, kept objects, assets), forgets registrations, Lines, input and time; raises Resetting.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Random.Reseed();
            HasQuit = false;
            Resetting?.Invoke();
            lock (m_LinesLock)
            {
                Lines.Clear();
            }
        }

        private static string oneLine(string i_Text)
        {
            return i_Text.Replace("\r", string.Empty).Replace('\n', ' ').Trim();
        }

        /// <summary>The nearest Canvas at or above i_GameObject (null outside UI); o_Root gets the topmost.</summary>
        private static Canvas canvasOf(GameObject i_GameObject, out Canvas o_Root)
        {
            Canvas nearest = null;
            o_Root = null;
            for (Transform t = i_GameObject.transform; t != null; t = t.m_Parent)
            {
                Canvas canvas = t.m_GameObject.GetComponent<Canvas>();
                if (canvas != null)
                {
                    nearest = nearest ?? canvas;
                    o_Root = canvas;
                }
            }

            return nearest;
        }

        /// <summary>UI: its position summed up to the root Canvas lies within the screen. Elsewhere: inside the main camera's view.</summary>
        private static bool isOnScreen(GameObject i_GameObject)
        {
            if (!i_GameObject.activeInHierarchy)
            {
                return false;
            }

            Vector2 position;
            if (!screenOffset(i_GameObject, out position))
            {
                Camera camera = Camera.main;
                return camera != null && camera.IsInView(i_GameObject.transform.position);
            }

            return Math.Abs(position.x) <= Screen.width / 2f && Math.Abs(position.y) <= Screen.height / 2f;
        }

        /// <summary>The sum of local positions from i_GameObject up to (not including) its root Canvas; false outside UI.</summary>
        private static bool screenOffset(GameObject i_GameObject, out Vector2 o_Offset)
        {
            o_Offset = Vector2.zero;
            canvasOf(i_GameObject, out Canvas root);
            if (root == null)
            {
                return false;
            }

            for (Transform t = i_GameObject.transform; t != root.transform; t = t.m_Parent)
            {
                o_Offset += (Vector2)t.localPosition;
            }

            return true;
        }

        private static bool isEventSystemEnabled()
        {
            EventSystem current = EventSystem.current;
            if (current != null && current.isActiveAndEnabled)
            {
                return true;
            }

            foreach (GameObject gameObject in Engine.ActiveObjects())
            {
                EventSystem system = gameObject.GetComponent<EventSystem>();
                if (system != null && system.enabled)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>The clicked object: active, on screen, called i_Name; the highest canvas sortingOrder, then the newest.</summary>
        private static GameObject findTarget(string i_Name)
        {
            GameObject best = null;
            int bestOrder = 0;
            foreach (GameObject gameObject in Engine.ActiveObjects())
            {
                if (!gameObject.IsNamed(i_Name) || !isOnScreen(gameObject))
                {
                    continue;
                }

                Canvas canvas = canvasOf(gameObject, out Canvas root);
                int order = canvas != null ? canvas.sortingOrder : int.MinValue;
                if (best == null || order > bestOrder || (order == bestOrder && gameObject.GetInstanceID() > best.GetInstanceID()))
                {
                    best = gameObject;
                    bestOrder = order;
                }
            }

            return best;
        }

        /// <summary>The object that handles T for a pointer on i_Target: itself, else the nearest ancestor with an enabled handler.</summary>
        private static List<T> handlers<T>(GameObject i_Target) where T : class
        {
            List<T> found = new List<T>();
            for (Transform t = i_Target.transform; t != null && found.Count == 0; t = t.m_Parent)
            {
                foreach (Component component in t.m_GameObject.m_Components.ToArray())
                {
                    if (component is T handler && (!(component is Behaviour behaviour) || behaviour.enabled))
                    {
                        found.Add(handler);
                    }
                }
            }

            return found;
        }

        /// <summary>Sends a click (i_IsClick) or a vertical drag of i_Pixels to the target; true when a handler got it.</summary>
        private static bool sendPointer(string i_Name, float i_Pixels, bool i_IsClick)
        {
            GameObject target = isEventSystemEnabled() ? findTarget(i_Name) : null;
            if (target == null)
            {
                return false;
            }

            screenOffset(target, out Vector2 offset);
            Vector2 start = new Vector2(Screen.width / 2f + offset.x, Screen.height / 2f + offset.y);
            PointerEventData data = new PointerEventData(EventSystem.current) { position = start };
            bool isHandled = false;
            if (i_IsClick)
            {
                foreach (IPointerDownHandler handler in handlers<IPointerDownHandler>(target))
                {
                    isHandled = true;
                    Engine.Safe(() => handler.OnPointerDown(data));
                }

                foreach (IPointerUpHandler handler in handlers<IPointerUpHandler>(target))
                {
                    isHandled = true;
                    Engine.Safe(() => handler.OnPointerUp(data));
                }

                foreach (IPointerClickHandler handler in handlers<IPointerClickHandler>(target))
                {
                    isHandled = true;
                    Engine.Safe(() => handler.OnPointerClick(data));
                }

                return isHandled;
            }

            foreach (IBeginDragHandler handler in handlers<IBeginDragHandler>(target))
            {
                isHandled = true;
                Engine.Safe(() => handler.OnBeginDrag(data));
            }

            data.position = start + new Vector2(0f, i_Pixels);
            foreach (IDragHandler handler in handlers<IDragHandler>(target))
            {
                isHandled = true;
                Engine.Safe(() => handler.OnDrag(data));
            }

            foreach (IEndDragHandler handler in handlers<IEndDragHandler>(target))
            {
                isHandled = true;
                Engine.Safe(() => handler.OnEndDrag(data));
            }

            return isHandled;
        }
    }
}
