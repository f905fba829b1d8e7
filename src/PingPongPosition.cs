/*
 * Shuttles the object in local space between two points on one axis each physics step, pausing at
 * each end. The axis is horizontal when both y limits are zero, vertical when both x limits are
 * zero, and nothing moves otherwise. A private phase counter drives the motion: phase 0 waits out
 * a start delay and travels to the first end, chosen by the direction flags; phases 1 and 2 then
 * alternate between the opposite end and the first end without returning to 0. Each end's pause
 * counts down in its public field and is restored from a copy taken in Start.
 */
using UnityEngine;

public class PingPongPosition : MonoBehaviour
{
    public float xPosRight;
    public float xPosLeft;
    public float yPosUp;
    public float yPosDown;
    public float speed;
    /// <summary>
    /// Phase of the cycle: 0 is the first trip after the start delay, 1 heads to the end opposite
    /// the first one, 2 heads back to the first end. It starts at 0 as an unassigned int field.
    /// </summary>
    private int trans;
    /// <summary>
    /// Picks the first end: right is checked before left and up before down, so if both flags on an
    /// axis are set the first wins; if neither is set the object never moves and the phase stays 0.
    /// </summary>
    public bool left;
    public bool right;
    public bool up;
    public bool down;
    /// <summary>
    /// Pauses in seconds at each end, plus a delay before the first trip. These are counted down in
    /// place while running, so the inspector values change during play.
    /// </summary>
    public float waitTimeRight;
    public float waitTimeLeft;
    public float waitTimeUp;
    public float waitTimeDown;
    public float waitTimeStart;
    /// <summary>
    /// Copies of the wait times taken in Start, used to refill each countdown once it runs out so
    /// every later visit to that end pauses equally long.
    /// </summary>
    private float timeRight;
    private float timeLeft;
    private float timeUp;
    private float timeDown;
    private float timeStart;

    /// <summary>
    /// Must run before the first FixedUpdate so the copies hold the configured pauses rather than
    /// partly spent ones.
    /// </summary>
    void Start()
    {
        timeRight = waitTimeRight;
        timeLeft = waitTimeLeft;
        timeUp = waitTimeUp;
        timeDown = waitTimeDown;
        timeStart = waitTimeStart;
    }
    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed step, so speed is in units per second
    /// and each step moves at most speed times that step; with speed 2 and a 0.02 step, that is
    /// 0.04 units.
    /// </summary>
    void FixedUpdate()
    {
        // If all four limits are zero this branch is taken and every target is the local origin.
        if (yPosUp == 0 && yPosDown == 0)
        {
            ////if left and right
            if (trans == 0)
            {
                // The start delay only counts down while positive, so a zero or negative delay
                // starts the trip on the first step.
                if (waitTimeStart > 0)
                {
                    waitTimeStart -= Time.deltaTime;
                }

                if (waitTimeStart <= 0)
                {
                    if (right)
                    {
                        // The target has zero y and z, so while moving the object is also drawn to
                        // 0 on those local axes, not only along x.
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(xPosRight, 0, 0), speed * Time.deltaTime);
                        // Exact float comparison works because MoveTowards returns the target
                        // itself once it is within one step's distance.
                        if (transform.localPosition.x == xPosRight)
                        {
                            // A pause of exactly zero switches phase at once without touching the
                            // countdown; any other value, including a negative one, is decremented
                            // first.
                            if (waitTimeRight == 0)
                            {
                                trans = 1;
                            }
                            else
                            {
                                // With a 0.5 second pause and a 0.02 step, this runs for about 25
                                // steps before the phase changes, while the object stays at the
                                // end.
                                waitTimeRight -= Time.deltaTime;
                                if (waitTimeRight <= 0)
                                {
                                    trans = 1;
                                    waitTimeRight = timeRight;
                                    // The pause is refilled from its copy so the next arrival at
                                    // this end waits the full time again.
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                    else if (left)
                    {
                        // Mirror of the right-hand trip: used only when right is false, heading to
                        // xPosLeft first.
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(xPosLeft, 0, 0), speed * Time.deltaTime);
                        if (transform.localPosition.x == xPosLeft)
                        {
                            if (waitTimeLeft == 0)
                            {
                                trans = 1;
                            }
                            else
                            {
                                waitTimeLeft -= Time.deltaTime;
                                if (waitTimeLeft <= 0)
                                {
                                    trans = 1;
                                    waitTimeLeft = timeLeft;
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                }
            }
            else if (trans == 1)
            {
                // Phase 1 goes to the end opposite the first one: a right-first object now heads
                // to xPosLeft and pauses there using the left countdown, then moves to phase 2.
                if (right)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(xPosLeft, 0, 0), speed * Time.deltaTime);
                    if (transform.localPosition.x == xPosLeft)
                    {
                        if (waitTimeLeft == 0)
                        {
                            trans = 2;
                        }
                        else
                        {
                            waitTimeLeft -= Time.deltaTime;
                            if (waitTimeLeft <= 0)
                            {
                                trans = 2;
                                waitTimeLeft = timeLeft;
                            }
                        }
                    }
                }
                else if (left)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(xPosRight, 0, 0), speed * Time.deltaTime);
                    if (transform.localPosition.x == xPosRight)
                    {
                        if (waitTimeRight == 0)
                        {
                            trans = 2;
                        }
                        else
                        {
                            waitTimeRight -= Time.deltaTime;
                            if (waitTimeRight <= 0)
                            {
                                trans = 2;
                                waitTimeRight = timeRight;
                            }
                        }
                    }
                }
            }
            else if (trans == 2)
            {
                // Phase 2 returns to the first end and hands back to phase 1, so phases 1 and 2
                // alternate for as long as the component runs.
                if (right)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(xPosRight, 0, 0), speed * Time.deltaTime);
                    if (transform.localPosition.x == xPosRight)
                    {
                        if (waitTimeRight == 0)
                        {
                            trans = 1;
                        }
                        else
                        {
                            waitTimeRight -= Time.deltaTime;
                            if (waitTimeRight <= 0)
                            {
                                trans = 1;
                                waitTimeRight = timeRight;
                            }
                        }
                    }
                }
                else if (left)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(xPosLeft, 0, 0), speed * Time.deltaTime);
                    if (transform.localPosition.x == xPosLeft)
                    {
                        if (waitTimeLeft == 0)
                        {
                            trans = 1;
                        }
                        else
                        {
                            waitTimeLeft -= Time.deltaTime;
                            if (waitTimeLeft <= 0)
                            {
                                trans = 1;
                                waitTimeLeft = timeLeft;
                            }
                        }
                    }
                }
            }
        }
        else if (xPosRight == 0 && xPosLeft == 0)
        {
            ////if up and down
            if (trans == 0)
            {
                // Vertical mode repeats the horizontal logic with up and down in place of right
                // and left; it is only reached when some y limit is nonzero and both x limits are
                // zero.
                if (waitTimeStart > 0)
                {
                    waitTimeStart -= Time.deltaTime;
                }

                if (waitTimeStart <= 0)
                {
                    if (up)
                    {
                        // The target has zero x and z, so those local coordinates are drawn to 0
                        // while moving along y.
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, yPosUp, 0), speed * Time.deltaTime);
                        if (transform.localPosition.y == yPosUp)
                        {
                            if (waitTimeUp == 0)
                            {
                                trans = 1;
                            }
                            else
                            {
                                // Same countdown as at the right end: the pause only runs once y
                                // equals yPosUp exactly.
                                waitTimeUp -= Time.deltaTime;
                                if (waitTimeUp <= 0)
                                {
                                    trans = 1;
                                    waitTimeUp = timeUp;
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                    else if (down)
                    {
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, yPosDown, 0), speed * Time.deltaTime);
                        if (transform.localPosition.y == yPosDown)
                        {
                            if (waitTimeDown == 0)
                            {
                                trans = 1;
                            }
                            else
                            {
                                waitTimeDown -= Time.deltaTime;
                                if (waitTimeDown <= 0)
                                {
                                    trans = 1;
                                    waitTimeDown = timeDown;
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                }
            }
            else if (trans == 1)
            {
                // An up-first object now travels down to yPosDown and pauses with the down
                // countdown before phase 2.
                if (up)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, yPosDown, 0), speed * Time.deltaTime);
                    if (transform.localPosition.y == yPosDown)
                    {
                        if (waitTimeDown == 0)
                        {
                            trans = 2;
                        }
                        else
                        {
                            waitTimeDown -= Time.deltaTime;
                            if (waitTimeDown <= 0)
                            {
                                trans = 2;
                                waitTimeDown = timeDown;
                            }
                        }
                    }
                }
                else if (down)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, yPosUp, 0), speed * Time.deltaTime);
                    if (transform.localPosition.y == yPosUp)
                    {
                        if (waitTimeUp == 0)
                        {
                            trans = 2;
                        }
                        else
                        {
                            waitTimeUp -= Time.deltaTime;
                            if (waitTimeUp <= 0)
                            {
                                trans = 2;
                                waitTimeUp = timeUp;
                            }
                        }
                    }
                }
            }
            else if (trans == 2)
            {
                // Back to the first end, then phase 1 again, closing the up and down loop.
                if (up)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, yPosUp, 0), speed * Time.deltaTime);
                    if (transform.localPosition.y == yPosUp)
                    {
                        if (waitTimeUp == 0)
                        {
                            trans = 1;
                        }
                        else
                        {
                            waitTimeUp -= Time.deltaTime;
                            if (waitTimeUp <= 0)
                            {
                                trans = 1;
                                waitTimeUp = timeUp;
                            }
                        }
                    }
                }
                else if (down)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0, yPosDown, 0), speed * Time.deltaTime);
                    if (transform.localPosition.y == yPosDown)
                    {
                        if (waitTimeDown == 0)
                        {
                            trans = 1;
                        }
                        else
                        {
                            waitTimeDown -= Time.deltaTime;
                            if (waitTimeDown <= 0)
                            {
                                trans = 1;
                                waitTimeDown = timeDown;
                            }
                        }
                    }
                }
            }
        }
    }
}
