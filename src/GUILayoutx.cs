/*
 * Draws a clickable vertical list with Unity's immediate-mode GUI and returns the selected index.
 * The shorter overloads fill in the style named "List Item" and a null callback, then forward to
 * the full versions for GUIContent or string items. Call it from OnGUI on every event, because
 * each item reserves its rectangle through GUILayoutUtility.GetRect and the layout must match
 * between the layout and repaint passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GUILayoutx
{
    public delegate void DoubleClickCallback(int index);

    public static int SelectionList(int selected, GUIContent[] list)
    {
        return SelectionList(selected, list, "List Item", null);
    }

    public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle)
    {
        return SelectionList(selected, list, elementStyle, null);
    }

    public static int SelectionList(int selected, GUIContent[] list, DoubleClickCallback callback)
    {
        return SelectionList(selected, list, "List Item", callback);
    }

    public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle, DoubleClickCallback callback)
    {

        // An empty list reserves nothing and returns selected unchanged. An index outside the
        // list, such as -1, highlights no item.
        for (int i = 0; i < list.Length; ++i)
        {
            Rect r = GUILayoutUtility.GetRect(list[i], elementStyle);

            bool over = r.Contains(Event.current.mousePosition);

            // A single click over an item makes it the selection; for example, with selected 0, a
            // click on item 2 returns 2. Use consumes the event so other controls ignore it.
            if (over && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)
            {
                selected = i;
                Event.current.Use();
            }
            else if (over && callback != null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
            {
                // A double click reaches the callback only when one was given. Without a callback,
                // the event passes through unused.
                callback(i);
                Event.current.Use();
            }
            else if (Event.current.type == EventType.Repaint)
            {
                // Only the repaint pass draws, passing the hover state and marking the selected
                // row as on.
                elementStyle.Draw(r, list[i], over, false, (i == selected), false);
            }

        }

        return selected;

    }


    public static int SelectionList(int selected, string[] list)
    {
        return SelectionList(selected, list, "List Item", null);
    }

    public static int SelectionList(int selected, string[] list, GUIStyle elementStyle)
    {
        return SelectionList(selected, list, elementStyle, null);
    }

    public static int SelectionList(int selected, string[] list, DoubleClickCallback callback)
    {
        return SelectionList(selected, list, "List Item", callback);
    }

    /// <summary>
    /// Same logic as the GUIContent version; each string is wrapped in a GUIContent only to measure
    /// it.
    /// </summary>
    public static int SelectionList(int selected, string[] list, GUIStyle elementStyle, DoubleClickCallback callback)
    {

        for (int i = 0; i < list.Length; ++i)
        {
            Rect r = GUILayoutUtility.GetRect(new GUIContent(list[i]), elementStyle);

            bool over = r.Contains(Event.current.mousePosition);

            if (over && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)
            {
                selected = i;
                Event.current.Use();
            }
            else if (over && callback != null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
            {
                callback(i);
                Event.current.Use();
            }
            else if (Event.current.type == EventType.Repaint)
            {
                elementStyle.Draw(r, list[i], over, false, (i == selected), false);
            }

        }

        return selected;

    }
}
