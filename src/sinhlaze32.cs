using UnityEngine;
using DG.Tweening;

public class sinhlaze32 : MonoBehaviour
{
   public static sinhlaze32 instance;
    public GameObject[] ball;
    public Vector3[] vitrisinh;
    
    
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    
    sinhball();
    
    

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void sinhball()
    {
        int vitri = Random.Range(0, vitrisinh.Length ); 
        // Random.Range excludes its upper bound, so an empty ball array fails here.
        int Qball=Random.Range(0,ball.Length);
        
        
        // With worldPositionStays false, this fixed point ends up as a local offset from the
        // spawner.
        GameObject g = Instantiate(ball[Qball], new Vector3(1.21f,-3.44f,0), Quaternion.identity);
        g.transform.SetParent(transform,false);
    }

}
