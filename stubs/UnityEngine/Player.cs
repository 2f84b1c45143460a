// Stand-in for Unity's engine (UnityEngine): the phone's player for the start program and the tests — boot, frames, screen and touch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        // Engine.Reset(), load build scene 0, run one frame.
        public static void Boot()
        {
            Engine.Reset();
            SceneManager.LoadNow(0, LoadSceneMode.Single);
            Engine.Frame();
        }

        // Runs frames of 0.02 s (unscaled) until that much time has passed.
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.Frame - 1e-4);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        public static bool Click(string path)
        {
            var go = Reach(path, "click");
            if (go == null) return false;
            var button = go.GetComponent<Button>();
            var handlers = go.GetComponents<IPointerClickHandler>();
            // Only the object at the path itself is looked at: Unity's input module hands a click
            // to the nearest parent that has a click handler, but here an object without one fails
            // even when a parent could take the click.
            if (button == null && handlers.Length == 0) return Fail("click", path, "nothing to click");
            if (button != null && !Interactable(button)) return Fail("click", path, "not interactable");
            foreach (var c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || (c is Behaviour b && !b.enabled)) continue;
                if (c is IPointerClickHandler h) Touch(() => h.OnPointerClick(new PointerEventData(null)));
                else if (c is Button btn) Touch(btn.onClick.Invoke);
            }
            return true;
        }

        public static bool Toggle(string path, bool on)
        {
            var go = Reach(path, "toggle");
            if (go == null) return false;
            var toggle = go.GetComponent<Toggle>();
            if (toggle == null) return Fail("toggle", path, "not a toggle");
            if (!Interactable(toggle)) return Fail("toggle", path, "not interactable");
            Touch(() => toggle.isOn = on);
            return true;
        }

        public static bool Type(string path, string text)
        {
            var go = Reach(path, "type");
            if (go == null) return false;
            var field = go.GetComponent<InputField>();
            if (field == null) return Fail("type", path, "not an input field");
            if (!Interactable(field)) return Fail("type", path, "not interactable");
            field.text = text;
            Touch(() => field.onEndEdit.Invoke(text));
            return true;
        }

        // Open windows: one line per active object under a root holding a Canvas that shows a text, button, toggle or input.
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.Roots())
            {
                if (!root.activeInHierarchy || root.GetComponentInChildren<Canvas>(true) == null) continue;
                foreach (var go in root.SelfAndDescendants(false))
                {
                    if (Engine.DestroyDue(go)) continue;
                    var parts = new List<string>();
                    var button = go.GetComponent<Button>();
                    if (button != null && button.enabled) parts.Add(Interactable(button) ? "[button]" : "[button off]");
                    var toggle = go.GetComponent<Toggle>();
                    if (toggle != null && toggle.enabled) parts.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
                    var input = go.GetComponent<InputField>();
                    if (input != null && input.enabled) parts.Add($"[input \"{input.text}\"]");
                    var text = go.GetComponent<Text>();
                    if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add($"\"{text.text.Replace("\n", "\\n")}\"");
                    if (parts.Count > 0) sb.Append(Transform.PathOf(go.transform)).Append(' ').Append(string.Join(" ", parts)).Append('\n');
                }
            }
            return sb.ToString();
        }

        // Scene objects (not UI) that have components besides Transform: path, position, " dead" when IsDead.
        public static string World()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.Roots())
            {
                if (!root.activeInHierarchy || root.GetComponentInChildren<Canvas>(true) != null) continue;
                foreach (var go in root.SelfAndDescendants(false))
                {
                    if (go.m_Components.Count < 2 || go.transform is RectTransform) continue;
                    Vector3 p = go.transform.position + Vector3.zero; // + 0 turns -0 into 0
                    sb.Append(Transform.PathOf(go.transform)).Append($" ({p.x:F1}, {p.y:F1}, {p.z:F1})");
                    if (go.m_Components.Any(IsDead)) sb.Append(" dead");
                    sb.Append('\n');
                }
            }
            return sb.ToString();
        }

        public static void Network(bool on)
            => Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void Focus(bool on)
        {
            foreach (var c in Engine.LiveComponents())
            {
                var m = Lifecycle.Find(c.GetType(), "OnApplicationFocus", 1);
                if (m != null && !c.m_Destroyed) Lifecycle.Invoke(c, m, new object[] { on });
            }
        }

        // ---- helpers ----

        // Like Unity's event system, an exception in a handler is reported and the player goes on.
        static void Touch(Action action)
        {
            try { action(); }
            catch (Exception ex) { Lifecycle.Report(ex); }
        }

        static bool IsDead(Component c)
        {
            var p = c.GetType().GetProperty("IsDead", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return p != null && p.PropertyType == typeof(bool) && p.CanRead && (bool)p.GetValue(c);
        }

        // A Selectable takes touches while it and every CanvasGroup above it are interactable.
        static bool Interactable(Selectable s)
        {
            if (!s.interactable || !s.enabled) return false;
            // Unlike Unity's Selectable, this walk does not stop at a CanvasGroup that ignores
            // parent groups; every group up to the root counts.
            for (Transform t = s.transform; t != null; t = t.m_Parent)
            {
                var g = t.gameObject.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
            }
            return true;
        }

        static GameObject Reach(string path, string what)
        {
            var all = Engine.LiveObjects().Where(g => Transform.PathOf(g.transform) == path).ToList();
            if (all.Count == 0) { Fail(what, path, "not found"); return null; }
            var go = all.FirstOrDefault(g => g.activeInHierarchy);
            if (go == null) { Fail(what, path, "inactive"); return null; }
            return go;
        }

        static bool Fail(string what, string path, string why)
        {
            Console.WriteLine($"[player] {what} {path}: {why}");
            return false;
        }
    }
}
