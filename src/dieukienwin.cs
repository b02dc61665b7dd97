using UnityEngine;

/// <summary>
/// The level's win condition: sovatcan counts the obstacles still to clear, and the goal wins only at 0.
/// </summary>
public class dieukienwin : MonoBehaviour
{
    public static dieukienwin instance;
    public int sovatcan;

    void Awake()
    {
        instance = this;
    }
}
