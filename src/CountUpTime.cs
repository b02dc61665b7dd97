/*
 * Counts elapsed seconds upward each frame while Loadmap's checkchaytime flag is set and shows the
 * whole seconds in a text field. The counters are static, so all instances share them, and a
 * negative value stops the count.
 */
using UnityEngine;
using UnityEngine.UI;
public class CountUpTime : MonoBehaviour {
	public static CountUpTime instance = null;
	public Text timeShow;
	public static int mins;
	public static float seconds;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	public void timeScaleGame()
	{
		
		if(mins <0)
		{
			return;
		}
		if ( seconds < 0 )
		{
			return;
		}
		if(Loadmap.instance.checkchaytime == true)
			{
		
				seconds = seconds + Time.deltaTime;
			}
			
			
			timeShow.text = string.Empty + (int)seconds +" s";
			
			
	}
	
	// Update is called once per frame
	void Update () {
	
		timeScaleGame();
		
	}
}
