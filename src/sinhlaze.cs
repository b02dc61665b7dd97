using UnityEngine;
using DG.Tweening;

public class sinhlaze : MonoBehaviour
{
    public static sinhlaze instance;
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
        // The index is 0..Length-1, so an empty ball array throws when indexed.
        int Qball=Random.Range(0,ball.Length);
        
        
        // With worldPositionStays false, this fixed coordinate becomes a local offset from this
        // object.
        GameObject g = Instantiate(ball[Qball], new Vector3(6.326f,-0.671f,0f), Quaternion.identity);
        g.transform.SetParent(transform,false);

    }

}
