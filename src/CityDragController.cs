/*
 * Drag-to-scroll with inertia for several background transforms, each moved in parallax by its own
 * ratio. Update reads a single touch, and drags set the velocity and move at once. After release,
 * LateUpdate keeps applying velocity and acceleration. lastPos is a virtual offset clamped to the
 * move limits. Outside the bound box, acceleration pulls the offset back toward the box.
 */
using UnityEngine;

public class CityDragController : MonoBehaviour
{
    private bool isBlockControl;
    /// <summary>
    /// Blocking only stops Update from reading touches. LateUpdate still runs any coasting already
    /// in progress.
    /// </summary>
    public bool BlockControl { set { isBlockControl = value; } }
    private float maxVelo = 3000.0f;
    private float velocityRatio = 0.1f;
    private float minVelocity = 100.0f;
   
    private float accelarate = 3500;
    private float boundAccelarate = 2500;
    
    public float moveXMin = 0.0f;
    public float moveXMax = 0.0f;

    public float moveYMin = 0.0f;
    public float moveYMax = 0.0f;

    public float boundXMin = 0.0f;
    public float boundXMax = 0.0f;

    public float boundYMin = 0.0f;
    public float boundYMax = 0.0f;

    private bool bXBound = false;
    private bool bYBound = false;

    /// <summary>
    /// ratios[i] is paired with bgTransforms[i], so ratios needs at least as many entries.
    /// </summary>
    public Vector2[] ratios ;

    public Transform[] bgTransforms ;

    private Vector2 beginVel = Vector2.zero;
    private Vector2 nowVel = Vector2.zero;

    private Vector2 nowAccelarate = Vector2.zero;


    /// <summary>
    /// A virtual scroll offset, not a transform position. ResetPos zeroes it along with the
    /// transforms.
    /// </summary>
    private Vector3 lastPos = Vector3.zero;

    private bool noTouch = true;

    private float lastTime;
    private float timeDelta;

    private bool isMoving;
    void Awake()
    { 

    }

    void Start()
    {
        lastPos = Vector3.zero;
    }
	public void ResetPos()
    {
        for (int i = 0; i < bgTransforms.Length; i++)
        {
            if (bgTransforms[i] != null)
            {
                bgTransforms[i].localPosition = new Vector3(0, 0, bgTransforms[i].localPosition.z);
            }
            
        }
		lastPos = Vector3.zero;
		isMoving = false;
		noTouch = true;
    }


    void Update()
    {
        if (isBlockControl) return;
        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // rayTest returns true when no PanelLayer collider is hit, so touches that
                    // begin over a panel never start a drag.
                    if (rayTest(Camera.mainCamera, touch.position))
                    {
                        isMoving = true;
                        noTouch = false;
                    }
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (isMoving)
                    {
                        // The world-space drag delta is the difference between the current and
                        // previous touch points.
                        Vector2 temp = Camera.mainCamera.ScreenToWorldPoint(touch.position) - Camera.mainCamera.ScreenToWorldPoint(touch.position - touch.deltaPosition);
                        MouseDragged(temp, Time.deltaTime);
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    MouseReleased();
                    break;

            }
        }
    }
    void LateUpdate()
    {
        // Uses real time, so coasting does not depend on Time.timeScale.
        timeDelta = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
        // Coasting runs only after release. During a drag, MouseDragged calls MoveBy instead.
        if (noTouch && isMoving)
        {
            nowVel += timeDelta * nowAccelarate;
            MoveBy(nowVel, timeDelta);
        }
    }
    void MoveBy(Vector2 velocity, float deltaTime)
    {
        nowVel = velocity;
        // For example, a velocity of (1000, 0), a ratio of 0.1 and a step of 0.02 s move the
        // offset 2 units on x.
        Vector2 tempDelta = nowVel * velocityRatio * deltaTime;

        Vector3 tempPos = lastPos;
        tempPos.x += tempDelta.x;
        tempPos.x = Mathf.Clamp(tempPos.x, moveXMin, moveXMax);
        // Reaching a hard move limit zeroes the velocity on that axis.
        if (tempPos.x == moveXMin || tempPos.x == moveXMax) nowVel.x = 0;

        tempPos.y += tempDelta.y;
        tempPos.y = Mathf.Clamp(tempPos.y, moveYMin, moveYMax);
        if (tempPos.y == moveYMin || tempPos.y == moveYMax) nowVel.y = 0;

        float accSin=nowVel.x>=0?1:-1;
        float accCos=nowVel.y>=0?1:-1;

        // By default, acceleration opposes the motion on each axis. Zero velocity counts as
        // positive and gets -accelarate.
        nowAccelarate = new Vector2(-accelarate * accSin, -accelarate * accCos);
        // Outside the bound box, a pull toward the box replaces the default on each axis that is
        // out of range.
        if (tempPos.x < boundXMin)
        {
            if (tempPos.y < boundYMin)
            {
                nowAccelarate.x = boundAccelarate;
                nowAccelarate.y = boundAccelarate;
            }
            else if (tempPos.y > boundYMax)
            {
                nowAccelarate.x = boundAccelarate;
                nowAccelarate.y = -boundAccelarate;
            }
            else
            {
                nowAccelarate.x = boundAccelarate;
            }
        }
        else if (tempPos.x > boundXMax)
        {
            if (tempPos.y < boundYMin)
            {
                nowAccelarate.x = -boundAccelarate;
                nowAccelarate.y = boundAccelarate;
            }
            else if (tempPos.y > boundYMax)
            {
                nowAccelarate.x = -boundAccelarate;
                nowAccelarate.y = -boundAccelarate;
            }
            else
            {
                nowAccelarate.x = -boundAccelarate;
            }
        }
        else if (tempPos.y < boundYMin)
        {
            nowAccelarate.y = boundAccelarate;
        }
        else if (tempPos.y > boundYMax)
        {
            nowAccelarate.y = -boundAccelarate;
        }
        else
        {
        }

        float deltaX = tempPos.x - lastPos.x;
        float deltaY = tempPos.y - lastPos.y;
        lastPos = tempPos;
        // Each background moves by the clamped delta times its ratio, which produces the parallax.
        for (int i = 0; i < bgTransforms.Length; i++)
        {
            if (bgTransforms[i] != null)
            {
                float newX = deltaX * ratios[i].x + bgTransforms[i].transform.position.x;
                float newY = deltaY * ratios[i].y + bgTransforms[i].transform.position.y;
                bgTransforms[i].transform.position = new Vector3(newX, newY, bgTransforms[i].transform.position.z);
            }
        }
        // Movement stops only when the speed is below minVelocity and the offset is strictly
        // inside the bound box. Otherwise the pull keeps it moving.
        if (velocity.magnitude < minVelocity && tempPos.x < boundXMax && tempPos.x > boundXMin && tempPos.y < boundYMax && tempPos.y > boundYMin)
        {
            isMoving = false;
            nowVel = Vector2.zero;
            return;
        }
    }

    void MouseDragged(Vector2 deltaPos, float deltaTime)
    {
        // A delta with a squared length of at most 1800 (about 42.4 units) clears velocity and
        // acceleration without moving.
        if (deltaPos.sqrMagnitude <= 30*30*2)
        {
            nowVel = Vector2.zero;
            nowAccelarate = Vector2.zero;
            return;
        } 
        isMoving = true;
        noTouch = false;
        // The velocity is the delta divided by the frame time, clamped on each axis to ±3000.
        nowVel = deltaPos / deltaTime;
        nowVel.x = Mathf.Clamp(nowVel.x, -maxVelo, maxVelo);
        nowVel.y = Mathf.Clamp(nowVel.y, -maxVelo, maxVelo);
        MoveBy(nowVel, deltaTime);
    }

    /// <summary>
    /// Only sets noTouch. isMoving stays set, so LateUpdate carries on coasting.
    /// </summary>
    void MouseReleased()
    {
        noTouch = true;
    }

    bool rayTest(Camera camera, Vector3 screenPos)
    {
        Ray theRay = camera.ScreenPointToRay(screenPos);
        RaycastHit theHit;
        int MaskLayer = 1 << LayerMask.NameToLayer("PanelLayer");
        if (Physics.Raycast(theRay, out theHit, Mathf.Infinity, MaskLayer))
        {
            return false;
        }
        return true;

    }

}
