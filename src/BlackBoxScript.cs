using UnityEngine;
using DG.Tweening;
/// <summary>
/// Exposes the last awakened instance so other scripts can drive its tweens.
/// </summary>
public class BlackBoxScript : MonoBehaviour {
	public static BlackBoxScript instance;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
