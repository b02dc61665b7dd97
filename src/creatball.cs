/*
 * Picks a random prize sprite from GameManage.imglock and shows it on ballhientai. It marks the
 * prize unlocked in PlayerPrefs under the sprite's name and hands its index to clciknhanqua as
 * playerBonus.
 */
using UnityEngine;
using UnityEngine.UI;
public class creatball : MonoBehaviour
{
	public static creatball instance;
	public static int dem;
	public int _random;
	public GameObject ballhientai;
	void Start ()
	{
		instance  = this;
	}
	
	void Update ()
	{
	}
    public void sinhall()
    {
       

        int dd = 0;
        while (dd < GameManage.instance.imglock.Length)
        {
            int i= Random.Range(0, GameManage.instance.imglock.Length);

            // Some rolls are remapped: 0 and 11 move up one, 3 to 5 move up five (4 becomes 9),
            // and 6 becomes 12.
            if(i == 11 || i == 0)
            {
                i++;
                
            }
            else if(i==3 || i==4 || i==5)
            {
                i = i+5;
               
            }
            else if (i==6)
            {
                i = i +6;
              
            }
            clciknhanqua.instance.playerBonus = i;
            ballhientai.GetComponent<Image>().sprite = GameManage.instance.imglock[i];
            PlayerPrefs.SetInt(GameManage.instance.imglock[i].name, 1);
            // Because of this break the loop body runs at most once.
            break;
            

        }
 
    }
    public void Reset_TimeToUnlockGift()
    {
        
		// Clearing Loadmap's static gift counter restarts the gift timer.
		Loadmap.checkGift = 0;

    }
}
