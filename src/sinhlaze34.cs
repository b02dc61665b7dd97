/*
 * Spawns one prefab, picked at random from ball, as a child of this object when the scene starts.
 * Other scripts can spawn more through the static instance.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class sinhlaze34 : MonoBehaviour
{
    public static sinhlaze34 instance;
    public GameObject[] ball;
    public Vector3[] vitrisinh;
   
   
    // Start is called before the first frame update

    void Awake()
    {
        instance = this;
    }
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
            int vitri = UnityEngine.Random.Range(0, vitrisinh.Length);
            // The maximum of Range is exclusive, so every prefab can be picked; an empty array
            // makes the index out of range.
            int Qball = UnityEngine.Random.Range(0, ball.Length);
            GameObject g = Instantiate(ball[Qball], new Vector3(-1.97f, -3.61f), Quaternion.identity);
            // Passing false keeps the spawn coordinates as local ones, so the ball sits at (-1.97,
            // -3.61) relative to this parent.
            g.transform.SetParent(this.transform, false);
       
    }
   
  
   
}
