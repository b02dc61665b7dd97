/*
 * Adjusts the padding and spacing of a list of grid layouts depending on whether ads are shown and
 * on the screen's width-to-height ratio. ScaleToShow changes the grids only while GlobalAds
 * reports ads shown and the ratio is at least 2, while ScaleToHide applies its values in every
 * case. A grid edited this way is disabled, and the delay coroutine re-enables every listed grid a
 * tenth of a second later, so the layout rebuilds with the new values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class AutoScale : MonoBehaviour {
	public static AutoScale instance;
	public List<GameObject> lstContentScale= new List<GameObject>(); 
	float aspectRatio;
	void Awake ()
	{
		instance = this;
	}
	public void ScaleToShow()
	{
		aspectRatio = Screen.width/Screen.height;
		if(GlobalAds.instance.isShowAds == true)
		{
			foreach(GameObject obj in lstContentScale)
			{
				// Objects named Content get only a larger top padding; every other listed grid
				// also gets new spacing.
				if(obj.name == "Content")
				{
					Debug.Log(aspectRatio + "--" + Screen.width);
					if(aspectRatio >= 2)
					{
						obj.GetComponent<GridLayoutGroup>().padding.top = 240;
						obj.GetComponent<GridLayoutGroup>().enabled = false;
						StartCoroutine(delay(0.1f));
					}
					
				}else
				{
					if(aspectRatio >= 2)
					{
						obj.GetComponent<GridLayoutGroup>().padding.top = 210;
						obj.GetComponent<GridLayoutGroup>().spacing = new Vector2(80,10);
						Debug.Log(obj.GetComponent<GridLayoutGroup>().spacing);
						obj.GetComponent<GridLayoutGroup>().enabled = false;
						StartCoroutine(delay(0.1f));
					}
					
				}
			}
		}
	}
	public void ScaleToHide()
	{
		foreach(GameObject obj in lstContentScale)
			{
				if(obj.name == "Content")
				{
					obj.GetComponent<GridLayoutGroup>().padding.top = 200;
					obj.GetComponent<GridLayoutGroup>().enabled = false;
					StartCoroutine(delay(0.1f));
				}else
				{
					// These grids are not disabled here, so no delayed re-enable is started for
					// them.
					obj.GetComponent<GridLayoutGroup>().padding.top = 165;
					obj.GetComponent<GridLayoutGroup>().spacing = new Vector2(80,50);
				}
			}
	}
	IEnumerator delay(float time)
	{
		yield return new WaitForSeconds(time);
		foreach(GameObject obj in lstContentScale)
			{
				obj.GetComponent<GridLayoutGroup>().enabled = true;
			}
	}
}
