using UnityEngine;

//This class is really important since it is the main class that we build on with our movement and object detection.
[RequireComponent(typeof(BoxCollider2D))] 
public class Controller2D : MonoBehaviour
{
	// LayerMask can be found in our inspector- modify it in order to enable and disable collisions for certain objects.
	public LayerMask collisionMask;

	/// <summary>
	/// Ray counts are serialized but only a single left-edge ray is cast below.
	/// </summary>
	public int horizontalRayCount;
    public int verticalRayCount;
	public BoxCollider2D collider;
    public CollisionInfo collisions;
  

	//Here we reset the boolean values to false. The movement class will then figure out, which of these should be true again.
	public virtual void Awake()
	{
		// RequireComponent guarantees a BoxCollider2D exists, so this lookup cannot come back
		// empty.
		collider = GetComponent<BoxCollider2D>();
		collisions.Reset();
	}

	public virtual void Start()
	{
	}

	//As we update the player position, we make sure to use this function, so we never update it directly. This way we can control and edit outside variables, that might be affected.
	//A great example of this, is that we call this function always when we update the players state, velocity etc, instead of directly changing these for the player.
    //For instance, when you hit the ceiling you want your v.y to be 0 (at least for a moment), if you're heading down and reached 0 velocity and is still accelerating, you'll get stuck.
	public void Move(Vector3 velocity)
	{
		// Flags are cleared first; VerticalCollisions sets them again and shortens the velocity before
		// the translate.
		collisions.Reset();
		VerticalCollisions(ref velocity);
        transform.Translate(velocity);
	}

	//Here we handle collision between players and objects in the Y axis. The methods should handle left and right collision, but we haven't specifically implemented those, since we didn't need it yet.
	public void VerticalCollisions(ref Vector3 velocity)
	{
		// Sign returns 1 for zero, so a zero vertical velocity casts upward with length 0.
		float directionY = Mathf.Sign(velocity.y);
		float rayLength = Mathf.Abs(velocity.y);
		Bounds bounds = collider.bounds;
		RaycastOrigins raycastOrigins = new RaycastOrigins();
		raycastOrigins.topLeft = new Vector2(bounds.min.x, bounds.max.y);
		raycastOrigins.bottomLeft = new Vector2(bounds.min.x, bounds.min.y);
		// The ray starts at the bottom edge when moving down and at the top edge otherwise.
		Vector2 rayOrigin = (directionY == -1) ? raycastOrigins.bottomLeft : raycastOrigins.topLeft;
		RaycastHit2D hit = Physics2D.Raycast(rayOrigin + Vector2.right * (velocity.x), Vector2.up * directionY, rayLength, collisionMask);

		if (hit)
		{
			//If we actually hit something, we alter our velocity to make sure the player doesn't intersect with the object - the new velocity will be 0 in the hit axis.
			if(hit.distance < rayLength) {
				velocity.y = hit.distance * directionY;
			}
			//We make sure the object knows that it has reached the top/bottom of an object. This could be useful later..
			collisions.above = directionY == 1;
			collisions.below = directionY == -1;
		}
	}

  //This struct is just a simple way of keeping track of whether an object collides or not. 
  public struct CollisionInfo {
    /// <summary>
    /// All four flags start false after Reset; only above and below are ever set here.
    /// </summary>
    public bool above, below, left, right;
    public void Reset() {
      above = below = left = right = false;
    }
  }

  //This struct will become very important, as we actually use 4, 6 or even 8 rays in our calculations. We use these rays and raycasts, in order to check whether objects has collided or not. 
  private struct RaycastOrigins
  	{
  		public Vector2 topLeft, topRight;
  		public Vector2 bottomLeft, bottomRight;
  	}
}
