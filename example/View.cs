// Part of the host that plays Unity's part: what the screen shows (`show`) and the popups that appear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class View
    {
        /// <summary>Every object under t, t included, in hierarchy order.</summary>
        public static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            for (int i = 0; i < t.childCount; i++)
                foreach (var c in Walk(t.GetChild(i))) yield return c;
        }

        static bool Hidden(Transform t)
        {
            for (; t != null; t = t.parent) if (t.name.StartsWith("[placeholder") || t.name == "[prefabs]") return true;
            return false;
        }

        /// <summary>Drawn: active, and every canvas above it (its own too) enabled.</summary>
        public static bool Visible(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (var t = go.transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<Canvas>();
                if (c != null && !c.enabled) return false;
            }
            return true;
        }

        static Canvas CanvasOf(Transform t)
        {
            for (; t != null; t = t.parent) { var c = t.GetComponent<Canvas>(); if (c != null) return c; }
            return null;
        }

        /// <summary>The objects under root that belong to root's canvas (not to a nested canvas), active and drawn.</summary>
        static IEnumerable<Transform> Drawn(Canvas root)
        {
            return Walk(root.transform).Where(t => t.gameObject.activeInHierarchy && !Hidden(t) && CanvasOf(t) == root);
        }

        public static string TextsUnder(Transform root)
        {
            return string.Join(" / ", Walk(root).Where(t => t.gameObject.activeInHierarchy && !Hidden(t))
                .Select(t => t.GetComponent<Text>()).Where(x => x != null && x.enabled && !string.IsNullOrEmpty(x.text)).Select(x => x.text.Replace("\n", " ")));
        }

        /// <summary>`show`: the scene, then one line per drawn canvas with its texts, the sprites of its images and its buttons and toggles.</summary>
        public static void Show(TextWriter o)
        {
            o.WriteLine("screen: " + Engine.SceneName);
            foreach (var go in Engine.AllGameObjects())
            {
                if (go == null || go.transform == null) continue;
                var c = go.GetComponent<Canvas>();
                if (c == null || !Visible(go) || Hidden(go.transform)) continue;
                var parts = new List<string>();
                var items = Drawn(c).ToList();
                var texts = items.Select(t => t.GetComponent<Text>()).Where(x => x != null && x.enabled && !string.IsNullOrEmpty(x.text)).Select(x => "\"" + x.text.Replace("\n", " ") + "\"").ToList();
                var sprites = items.Select(t => t.GetComponent<Image>()).Where(x => x != null && x.enabled)
                    .Select(x => x.overrideSprite != null ? x.overrideSprite : x.sprite).Where(s => s != null).Select(s => s.name).ToList();
                var buttons = items.Where(t => t.GetComponent<Button>() is Button b && b.enabled && b.interactable).Select(t => t.name)
                    .Concat(items.Where(t => t.GetComponent<Toggle>() is Toggle g && g.enabled && g.interactable).Select(t => t.name + (t.GetComponent<Toggle>().isOn ? "[on]" : "[off]"))).ToList();
                if (texts.Count > 0) parts.Add("texts " + string.Join(", ", texts));
                if (buttons.Count > 0) parts.Add("buttons " + string.Join(", ", buttons));
                if (sprites.Count > 0) parts.Add("sprites " + string.Join(", ", sprites));
                o.WriteLine("  canvas " + go.name + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
            }
        }

        static readonly Dictionary<GameObject, string> shownPopups = new Dictionary<GameObject, string>();

        /// <summary>After each frame: a popup (an object named *popup*) that has just become visible, or whose message changed, is printed.</summary>
        public static void WatchPopups(TextWriter o)
        {
            foreach (var go in Engine.AllGameObjects())
            {
                if (go == null || go.transform == null) continue;
                if (!IsPopup(go.transform) || Hidden(go.transform)) continue;
                bool inner = false;
                for (var p = go.transform.parent; p != null; p = p.parent) if (IsPopup(p)) inner = true;
                if (inner) continue;
                string msg = Visible(go) ? TextsUnder(go.transform) : null;
                shownPopups.TryGetValue(go, out var was);
                if (string.IsNullOrEmpty(msg)) { shownPopups.Remove(go); continue; }
                if (msg != was) o.WriteLine("popup: " + msg);
                shownPopups[go] = msg;
            }
            foreach (var gone in shownPopups.Keys.Where(k => k == null).ToList()) shownPopups.Remove(gone);
        }

        static bool IsPopup(Transform t) { return t.name.IndexOf("popup", StringComparison.OrdinalIgnoreCase) >= 0; }

        public static void ResetPopups() { shownPopups.Clear(); }
    }
}
