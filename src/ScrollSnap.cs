using UnityEngine;

/// <summary>
/// A chapter's paged level list. Callers set startingIndex before the list opens; when enabled, the content snaps to
/// that page, each page one viewport wide.
/// </summary>
public class ScrollSnap : MonoBehaviour
{
    public static int startingIndex;
    public RectTransform content;

    void OnEnable()
    {
        content.anchoredPosition = new Vector2(-startingIndex * GetComponent<RectTransform>().rect.width, content.anchoredPosition.y);
    }
}
