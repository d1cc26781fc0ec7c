using UnityEngine;

/// <summary>
/// Holds camera-follow settings and the focus box logic, and moves the camera after its target.
/// </summary>
public class FollowBound : MonoBehaviour
{
    public Controller2D target;
    public float verticalOffset;
    public Vector2 focusAreaSize;
    public float lookSmoothTimeX;
    public float verticalSmoothTime;
    public Transform Lava;
    public float maxDiff;

    FocusArea focusArea;
    float smoothLookVelocityX;
    float smoothVelocityY;

    void Start()
    {
        focusArea = new FocusArea(target.collider.bounds, focusAreaSize);
    }

    //The camera moves to the centre of the focus area, raised by verticalOffset, smoothed on each axis; its own z stays.
    void LateUpdate()
    {
        focusArea.Update(target.collider.bounds);
        Vector2 focusPosition = focusArea.centre + Vector2.up * verticalOffset;
        focusPosition.x = Mathf.SmoothDamp(transform.position.x, focusPosition.x, ref smoothLookVelocityX, lookSmoothTimeX);
        focusPosition.y = Mathf.SmoothDamp(transform.position.y, focusPosition.y, ref smoothVelocityY, verticalSmoothTime);
        transform.position = new Vector3(focusPosition.x, focusPosition.y, transform.position.z);
    }

    //This focusArea- struct, is used in order for the camera to move the way we want. Right now, the camera is locked to the player, if he goes out of the lines, e.g. below the lines/below the bottom border of the screen, the camera gets adjusted to the players end position.
    struct FocusArea
    {
        public Vector2 centre;
        public Vector2 velocity;
        float left, right;
        float top, bottom;

        //The constructor here, is to set the defined boundaries to the boxcollider area. 
        public FocusArea(Bounds targetBounds, Vector2 size)
        {
            left = targetBounds.center.x - size.x / 2;
            right = targetBounds.center.x + size.x / 2;
            // Example: min.y = 2 and size.y = 3 give bottom 2, top 5, centre y 3.5.
            top = targetBounds.min.y + size.y;
            bottom = targetBounds.min.y;

            velocity = Vector2.zero;
            centre = new Vector2((left + right) / 2, (top + bottom) / 2);
        }


        /// <summary>
        /// Drags the box just enough to contain the target again; the box never moves while the
        /// target stays inside.
        /// </summary>
        public void Update(Bounds targetBounds)
        {
            //These calculations shift the borders, so the camera knows that it has to shift the camera position accordingly.
            float shiftX = 0;
            if (targetBounds.min.x < left)
            {
                // Negative shift moves the box left so its left edge meets the target's left edge.
                shiftX = targetBounds.min.x - left;
            }
            else if (targetBounds.max.x > right)
            {
                shiftX = targetBounds.max.x - right;
            }
            left += shiftX;
            right += shiftX;

            float shiftY = 0;
            if (targetBounds.min.y < bottom)
            {
                shiftY = targetBounds.min.y - bottom;
            }
            else if (targetBounds.max.y > top)
            {
                shiftY = targetBounds.max.y - top;
            }
            top += shiftY;
            bottom += shiftY;
            centre = new Vector2((left + right) / 2, (top + bottom) / 2);
            // Velocity is the shift for this call only, not a per-second rate, and is zero when
            // the target stayed inside.
            velocity = new Vector2(shiftX, shiftY);
        }
    }
}
