/*
 * A serializable asset type that holds one reference to a level object.
 */
using UnityEngine;

[System.Serializable]
public class Attacks : ScriptableObject
{
    public GameObject Level;

}
