// Host side of the UI stand-in (no Unity counterpart): plays the touch input module's part. The
// host sends taps and drags on named objects; they reach the scripts the way Unity's touch input
// module sends them (press: down up the hierarchy, potential drag; moves: begin drag past the drag
// threshold, drag; release: up, click, end drag), while Input sees the finger (Mouse0 held,
// mousePosition moving) and frames run in between. Describe lists the UI that is showing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        const float FrameTime = 1f / 30f;
        const float DragThreshold = 10f;

        /// <summary>
        /// The active object a player means by a name: its name, the end of its path (a/b/c), or the
        /// text it shows on itself or its children (a button's label). The newest one wins.
        /// </summary>
        public static GameObject Find(string nameOrPath)
        {
            Transform[] all = Object.FindObjectsOfType<Transform>();
            Transform found = all.LastOrDefault(t => t.name == nameOrPath || PathOf(t).EndsWith("/" + nameOrPath))
                ?? all.LastOrDefault(t => t.GetComponentsInChildren<Text>().Any(x => x.text == nameOrPath)
                    && t.GetComponent<IPointerClickHandler>() != null);
            return found == null ? null : found.gameObject;
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>A tap on target: press (one frame), release (one frame).</summary>
        public static void Click(GameObject target)
        {
            PointerEventData data = Press(target);
            Engine.Step(FrameTime);
            Release(data, target);
            Engine.Step(FrameTime);
        }

        /// <summary>A press on target, steps moves summing to (dx, dy) pixels with a frame after each, a release.</summary>
        public static void Drag(GameObject target, float dx, float dy, int steps)
        {
            PointerEventData data = Press(target);
            Engine.Step(FrameTime);
            Vector2 start = data.position;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 now = start + new Vector2(dx, dy) * ((float)i / steps);
                data.delta = now - data.position;
                data.position = now;
                Input.mousePosition = now;
                Move(data);
                Engine.Step(FrameTime);
            }
            Release(data, target);
            Engine.Step(FrameTime);
        }

        /// <summary>Where the finger lands on target: a 3D object's point on the main camera's screen, the screen centre for UI.</summary>
        public static Vector2 ScreenPoint(GameObject target)
        {
            Camera cam = Camera.main;
            if (target.GetComponentInParent<Canvas>() == null && cam != null) return cam.WorldToScreenPoint(target.transform.position);
            return new Vector2(Screen.width / 2f, Screen.height / 2f);
        }

        static PointerEventData Press(GameObject target)
        {
            Vector2 pos = ScreenPoint(target);
            Input.mousePosition = pos;
            Input.KeyDown(KeyCode.Mouse0);
            var data = new PointerEventData(EventSystem.current)
            {
                pointerId = 0, position = pos, pressPosition = pos, delta = Vector2.zero, button = PointerEventData.InputButton.Left,
                eligibleForClick = true, useDragThreshold = true, pointerEnter = target, rawPointerPress = target,
                clickCount = 1, clickTime = Time.unscaledTime
            };
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler)
                ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.pointerPress = pressed;
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
            if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            return data;
        }

        static void Move(PointerEventData data)
        {
            if (data.pointerDrag == null) return;
            if (!data.dragging && (!data.useDragThreshold || (data.position - data.pressPosition).sqrMagnitude >= DragThreshold * DragThreshold))
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
            }
            if (!data.dragging) return;
            if (data.pointerPress != data.pointerDrag)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                data.eligibleForClick = false;
                data.pointerPress = null;
                data.rawPointerPress = null;
            }
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
        }

        static void Release(PointerEventData data, GameObject target)
        {
            Input.KeyUp(KeyCode.Mouse0);
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            if (data.eligibleForClick && data.pointerPress != null && data.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(target))
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            if (data.pointerDrag != null && data.dragging) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            data.pointerDrag = null;
            data.pointerEnter = null;
        }

        /// <summary>
        /// The showing UI, one line per active object under a root Canvas that shows a text or can be
        /// clicked, or holds such objects: its name indented by depth (a root Canvas by its full
        /// path), its text in quotes, and [button] where a tap would do something.
        /// </summary>
        public static List<string> Describe()
        {
            var lines = new List<string>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || go.GetComponent<Canvas>() == null) continue;
                if (go.transform.parent != null && go.transform.parent.GetComponentInParent<Canvas>() != null) continue;
                Describe(go, 0, lines);
            }
            return lines;
        }

        static bool Describe(GameObject go, int depth, List<string> lines)
        {
            int at = lines.Count;
            bool any = false;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) any |= Describe(child.gameObject, depth + 1, lines);
            Text text = go.GetComponents<Text>().FirstOrDefault(t => t.isActiveAndEnabled && t.text != "");
            bool button = Clickable(go);
            if (!any && text == null && !button && depth > 0) return false;
            string name = depth == 0 ? Path(go) : go.name;
            lines.Insert(at, new string(' ', 2 * depth) + name + (text == null ? "" : " \"" + text.text.Replace("\n", "\\n") + "\"") + (button ? " [button]" : ""));
            return true;
        }

        /// <summary>An interactable Button, or another enabled click or down handler (EventTrigger, script).</summary>
        static bool Clickable(GameObject go)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Selectable s) { if (s is Button && s.isActiveAndEnabled && s.IsInteractable()) return true; }
                else if ((c is IPointerClickHandler || c is IPointerDownHandler) && (!(c is Behaviour b) || b.isActiveAndEnabled)) return true;
            }
            return false;
        }

        static string Path(GameObject go)
        {
            return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
        }
    }
}
