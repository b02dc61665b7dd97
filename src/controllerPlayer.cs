/*
 * Drags an object with the mouse and stops it at colliders in the mask. On press it stores the
 * offset between the cursor and the object. While the button is held, the target is the cursor
 * minus that offset, and moving casts rays from the previous position toward the target, pulling
 * it back to radius from any wall that is hit before the object is placed there.
 */
using UnityEngine;

public class controllerPlayer : MonoBehaviour
{

    public LayerMask mask;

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
    Vector2 worldMousePos;
    public float radius = 0.3f;

    void Start()
    {
        pos = transform.position;
    }

    void Update()
    {
        oldPos = transform.position;

        // The press frame only records the offset; because of the else, movement starts on the
        // next frame the button is held.
        if (Input.GetMouseButtonDown(0))
        {
            offset = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - pos;
        }
        else if (Input.GetMouseButton(0))
        {
            worldMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos = worldMousePos - offset;
            moving();


            transform.position = pos;
        }

        oldPos = pos;
    }

    void moving()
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
       
            // Three parallel rays per axis, at the centre and a third of the scale to either side,
            // each as long as the step plus radius; a 2 unit step right with radius 0.3 casts 2.3
            // units.
            hitX1 = Physics2D.Raycast(oldPos + new Vector2(0, transform.localScale.y / 3f), new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);
            hitX2 = Physics2D.Raycast(oldPos - new Vector2(0, transform.localScale.y / 3f), new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);

            hitX = Physics2D.Raycast(oldPos, new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);

            hitY1 = Physics2D.Raycast(oldPos + new Vector2(transform.localScale.x / 3f, 0), new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);
            hitY2 = Physics2D.Raycast(oldPos - new Vector2(transform.localScale.x / 3f, 0), new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);

            hitY = Physics2D.Raycast(oldPos, new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);

			Debug.DrawRay (oldPos, new Vector2(direction.x, 0),Color.red,0.1f);
			Debug.DrawRay (oldPos, new Vector2(0, direction.y) ,Color.red,0.1f);

			Debug.DrawRay( oldPos + new Vector2(0, transform.localScale.y / 3f) , new Vector2(direction.x, 0),Color.red,0.1f);
			Debug.DrawRay (oldPos + new Vector2(transform.localScale.x / 3f, 0 ) , new Vector2(0, direction.y), Color.red,0.1f);

			Debug.DrawRay (oldPos - new Vector2(0, transform.localScale.y / 3f), new Vector2(direction.x, 0),Color.red,0.1f);
			Debug.DrawRay (oldPos - new Vector2(transform.localScale.x / 3f, 0) , new Vector2(0, direction.y),Color.red,0.1f);

        // A hit puts that coordinate radius away from the surface along its normal, so a hit at x
        // 1.5 with normal (-1, 0) gives 1.2. The offset is recomputed so further dragging
        // continues from the stopped spot.
        if (hitX.collider)
        {
            pos.x = (hitX.point + hitX.normal * radius).x;

            offset.x = worldMousePos.x - pos.x;
        }
        if (hitY.collider)
        {
            pos.y = (hitY.point + hitY.normal * radius).y;

            offset.y = worldMousePos.y - pos.y;
        }

        // Side rays are checked after the centre ray, so when several hit, the last one in this
        // order sets the coordinate.
        if (hitX1.collider)
        {
            pos.x = (hitX1.point + hitX1.normal * radius).x;

            offset.x = worldMousePos.x - pos.x;
        }
        if (hitY1.collider)
        {
            pos.y = (hitY1.point + hitY1.normal * radius).y;

            offset.y = worldMousePos.y - pos.y;
        }
        if (hitX2.collider)
        {
            pos.x = (hitX2.point + hitX2.normal * radius).x;

            offset.x = worldMousePos.x - pos.x;
        }
        if (hitY2.collider)
        {
            pos.y = (hitY2.point + hitY2.normal * radius).y;

            offset.y = worldMousePos.y - pos.y;
        }
       
    }

}
