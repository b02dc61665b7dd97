/*
 * Exposes the most recently awoken instance and its Text field through a static reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class textball : MonoBehaviour
{
    public static textball instance;
    public Text textnumber;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }

    void Update()
    {

    }

}
