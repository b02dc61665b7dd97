/*
 * Touch version of the same collision-limited drag: the first touch drags the object by a stored
 * offset, and moving casts rays so the object stops radius away from colliders in the mask.
 * Dragging needs gamemenu.instance.movePlayer, at most two touches and a Began phase first, which
 * is tracked by the static xetbegen. A change in touch count, or a second finger lifting,
 * recomputes the offset against the remaining touch so the object does not jump.
 */
using UnityEngine;

public class controllerclick : MonoBehaviour
{
    public LayerMask mask;

    public static controllerclick instance = null;
    Vector2 pos;
    Vector2 oldPos;

    RaycastHit2D hitX;
    RaycastHit2D hitX1;
    RaycastHit2D hitX2;
    RaycastHit2D hitY;
    RaycastHit2D hitY1;
    RaycastHit2D hitY2;
    Vector2 direction;
    Vector2 offset;
    Vector2 offset1;
    Vector2 worldTouchPos;


    Touch touch;
    public static bool xetbegen;
    public float radius = 0.3f;

    private bool canMove = true;
    private int _touchCount;

    /// <summary>
    /// Setting tc to the count it already holds does nothing; only a change runs
    /// onTouchCountChanged, once per change.
    /// </summary>
    int tc
    {
        get
        {
            return _touchCount;
        }
        set
        {
            if(_touchCount != value)
            {
                _touchCount = value;
                onTouchCountChanged();
            }
        }
    }

    void onTouchCountChanged()
    {
        // Three or more touches lock movement. A later change to one or two touches unlocks it and
        // re-bases the offset on the first touch, while a change to zero leaves canMove as it is.
        if(_touchCount > 2)
        {
            canMove = false;
        }else
        {
            if(_touchCount > 0)
            {
                // The Vector3 difference is stored in a Vector2, which drops z.
                offset = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position) - transform.position;

                canMove = true;
            }
        }
    }

    
    void Start()
    {
        instance = this;
       
        xetbegen = false;
        pos = transform.position;
    }

    
    void Update()
    {

       
            Touch[] touches = Input.touches;
            
            // Assigned every frame so that count changes are noticed before the canMove check
            // below.
            tc = touches.Length;
            
            if(!canMove)
            {
                return;
            }
        
        
            if (tc > 0 && gamemenu.instance.movePlayer == true)
            {
                touch = Input.GetTouch(0);
                if (tc > 0 && tc <= 2)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        Debug.Log("0000000000000 =" + TouchPhase.Began);
                        xetbegen = true;

                        oldPos = transform.position;
                        // The offset is measured from the transform, so the touch point and the
                        // object keep their gap while dragging.
                        offset = Camera.main.ScreenToWorldPoint(touch.position) - transform.position;
                    }
                    else if (touch.phase == TouchPhase.Moved && xetbegen)
                    {
                        worldTouchPos = Camera.main.ScreenToWorldPoint(touch.position);
                        pos = worldTouchPos - offset;
                        moving();


                        transform.position = pos;
                    }
                    // With two fingers, if one ends this frame the offset is re-based on the
                    // other, so lifting either finger does not make the object jump.
                    if (tc == 2)
                    {
                    
                        for (int i = 0; i < 2; i++)
                        {
                            if (touches[i].phase == TouchPhase.Ended)
                            {
                             
                            offset = Camera.main.ScreenToWorldPoint(touches[i == 0 ? 1 : 0].position) - transform.position;
                                
                            }
                        }
                    }
            
                
                }
            }
    }

    void moving()
    {
        if (xetbegen)
        {
            if (pos.x != oldPos.x)
            {
                direction.x = Mathf.Sign(pos.x - oldPos.x);
            }
            else
            {
                direction.x = 0;
            }

            if (pos.y != oldPos.y)
            {
                direction.y = Mathf.Sign(pos.y - oldPos.y);
            }
            else
            {
                direction.y = 0;
            }

            // Side rays sit the scale divided by 1.3 from the centre, so a scale of 1 puts them
            // about 0.77 to either side; each ray covers the step plus radius.
            hitX1 = Physics2D.Raycast(oldPos + new Vector2(0,transform.localScale.y /1.3f), new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);
            hitX2 = Physics2D.Raycast(oldPos - new Vector2(0,transform.localScale.y /1.3f), new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);

            hitX = Physics2D.Raycast(oldPos, new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);

            hitY1 = Physics2D.Raycast(oldPos + new Vector2(transform.localScale.x / 1.3f, 0), new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);
            hitY2 = Physics2D.Raycast(oldPos - new Vector2(transform.localScale.x / 1.3f, 0), new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);

            hitY = Physics2D.Raycast(oldPos, new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);
            // Each hit clamps that coordinate to radius off the surface along its normal and
            // recomputes the offset; later checks in this order override earlier ones.
            if (hitX.collider)
            {
                pos.x = (hitX.point + hitX.normal * radius).x;

                offset.x = worldTouchPos.x - pos.x;
            }
            if (hitY.collider)
            {
                pos.y = (hitY.point + hitY.normal * radius).y;

                offset.y = worldTouchPos.y - pos.y;
            }

            if (hitX1.collider)
            {
                pos.x = (hitX1.point + hitX1.normal * radius).x;

                offset.x = worldTouchPos.x - pos.x;
            }
            if (hitY1.collider)
            {
                pos.y = (hitY1.point + hitY1.normal * radius).y;

                offset.y = worldTouchPos.y - pos.y;
            }
            if (hitX2.collider)
            {
                pos.x = (hitX2.point + hitX2.normal * radius).x;

                offset.x = worldTouchPos.x - pos.x;
            }
            if (hitY2.collider)
            {
                pos.y = (hitY2.point + hitY2.normal * radius).y;

                offset.y = worldTouchPos.y - pos.y;
            }
            // Storing the clamped position makes the next frame's rays start where the object
            // actually stopped.
            oldPos = pos;
        }
    }
}
