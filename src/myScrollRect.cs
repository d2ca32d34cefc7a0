/*
 * Adds a reset that moves the scroll content back to its parent's origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class myScrollRect : ScrollRect {

    public void SetScrollRectPosition()
    {
        content.transform.localPosition = Vector2.zero;
    }
}
