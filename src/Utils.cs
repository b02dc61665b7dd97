/*
 * Resizes a RectTransform while its pivot stays in place, splitting the size change between
 * offsetMin and offsetMax by pivot fraction.
 */
using UnityEngine;

public static class Utils  {
    public static void setSize(RectTransform rect, float width, float height) {
        Vector2 newSize = new Vector2(width, height);
        Vector2 oldSize = rect.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        // With pivot x 0.5 and 100 extra width, each side moves out by 50.
        rect.offsetMin = rect.offsetMin - new Vector2(deltaSize.x * rect.pivot.x, deltaSize.y * rect.pivot.y);
        rect.offsetMax = rect.offsetMax + new Vector2(deltaSize.x * (1f - rect.pivot.x), deltaSize.y * (1f - rect.pivot.y));
    }
}
