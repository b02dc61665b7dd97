using UnityEngine;

/// <summary>
/// The paged chapter map. It snaps its content to page startingIndex_1 when enabled and when a level list closes.
/// </summary>
public class ScrollSnap1 : MonoBehaviour
{
    public static ScrollSnap1 instance;
    public static int startingIndex_1;
    public RectTransform content;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        ReloadContent();
    }

    public void ReloadContent()
    {
        content.anchoredPosition = new Vector2(-startingIndex_1 * GetComponent<RectTransform>().rect.width, content.anchoredPosition.y);
    }
}
