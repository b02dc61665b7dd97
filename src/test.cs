/*
 * Drags the object with the left mouse button, stopping it radius away from colliders in mask. The
 * press stores a grab offset; while the button is held, the position from the cursor is clipped
 * per axis in moving() before reaching the transform.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public LayerMask mask;
    public float radius = 0.3f;
    Vector2 pos, oldPos;
    RaycastHit2D hitX, hitY;
    Vector2 direction, offset, worldMousePos;

    // Use this for initialization
    void Start()
    {
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            oldPos = transform.position;
            // Cursor minus object position, so dragging keeps the grab point instead of snapping
            // the centre to the cursor.
            offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - (Vector3)pos;
        }
        else if (Input.GetMouseButton(0))
        {
            worldMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos = (worldMousePos - offset);
            moving();
            transform.position = pos;
        }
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

        // Each axis is cast separately from the last position over the step plus radius, so a hit
        // on one axis still lets the other move.
        hitX = Physics2D.Raycast(oldPos, new Vector2(direction.x, 0), Mathf.Abs(pos.x - oldPos.x) + radius, mask);
        hitY = Physics2D.Raycast(oldPos, new Vector2(0, direction.y), Mathf.Abs(pos.y - oldPos.y) + radius, mask);

        if (hitX.collider)
        {
            pos.x = (hitX.point + hitX.normal * radius).x;
            // Re-basing the offset keeps later frames at the wall instead of following the cursor
            // past it.
            offset.x = worldMousePos.x - pos.x;
        }
        if (hitY.collider)
        {
            pos.y = (hitY.point + hitY.normal * radius).y;
            offset.y = worldMousePos.y - pos.y;
        }
        oldPos = pos;
    }

}
