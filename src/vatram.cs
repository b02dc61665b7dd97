/*
 * Tracks how an object is touching things and being dragged: four direction flags follow contacts
 * with objects tagged phai, trai, tren and duoi, and xettach is true from a mouse drag until the
 * left button is released. The most recently started instance is exposed through the static field.
 */
using UnityEngine;
public class vatram : MonoBehaviour
{
  public  static vatram instance;
    public float rankDistance;
    public bool xettach;
  public  float movespeed;
    public bool dichuyenphai;
    public bool dichuyentrai;
    public bool dichuyenduoi;
    public bool dichuyentren;
  
    void Start()
    {
        instance = this;
     
        xettach = false;
    }
    void Update()
    {
        // Builds a mask with only the Ball layer's bit set, so the overlap query within
        // rankDistance sees just that layer.
        int layerCollider = 1 << LayerMask.NameToLayer("Ball");
        Collider2D[] taivevat = Physics2D.OverlapCircleAll(transform.position, rankDistance, layerCollider);
        for(int i = 0; i < taivevat.Length; i++)
        {
            if(taivevat!= null)
            {
            }
            if(taivevat == null)
            {
                Debug.Log("00");
          }
        }
        if (Input.GetMouseButtonUp(0))
       {
            xettach = false;
        }
     


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Each tag sets only its own flag, and leaving the same tagged collider clears it again in
        // OnCollisionExit2D.
        if( collision.gameObject.tag == "phai")
        {
            dichuyenphai = true;
        }
        if (collision.gameObject.tag == "trai")
        {
            dichuyentrai = true;
        }
        if (collision.gameObject.tag == "tren")
        {
            dichuyentren = true;
        }
        if (collision.gameObject.tag == "duoi")
        {
            dichuyenduoi = true;
        }

    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "phai")
        {
            dichuyenphai = false;
        }
        if (collision.gameObject.tag == "trai")
        {
            dichuyentrai = false;
        }
        if (collision.gameObject.tag == "tren")
        {
            dichuyentren = false;
        }
        if (collision.gameObject.tag == "duoi")
        {
            dichuyenduoi = false;
        }

    }
    /// <summary>
    /// Unity calls this every frame the mouse is held on this object's collider, so xettach stays
    /// true for the whole drag.
    /// </summary>
    void OnMouseDrag()
    {
        xettach = true;
    }
}
