/*
 * Swings the object's z rotation between two end angles, or spins it, through a per-frame state
 * machine in Update. The ends pick one of six branches, tested in order: ends at or beyond ±90 on
 * opposite sides, short of 180, swing by way of 0; 0 and 180 swing by way of 90; 0 and -180 swing
 * by way of 270; 0 with 360 or -360 spins one way or the other; any other pair moves straight
 * between the ends. trans holds the swing's step, which advances when the floored z equals
 * rot_Angle after any hold. left and right choose the first end.
 */
using UnityEngine;

/// <summary>
/// With neither left nor right set, every swing branch stays in its current state, and only the
/// spin branches move the object.
/// </summary>
public class PingPongRotation : MonoBehaviour
{
    // xPosRight + xPosLeft:
    // []0 & []360 & [-360]0 (360°) - secret ability to rotating plate
    // [0]180 & [180]0 (180°)
    // [0]-180 & [-180]0 (270°)
    // [90]180 & [180]90 & [-90]-180 & [-180]90 (90°)
    // [0]-360 & -360[0] (360°)
    // [0]360 & 360[0] (360°)
    // remainder

    public float xPosRight; // rotaion right
    public float xPosLeft; // rotaion left
    // direction rotaion right or left depend on it is bigger or smaller that the other

    private float rot_Angle; // angle for rotation
    /// <summary>
    /// Degrees per second. Each swing step turns z by at most speed * Time.deltaTime, so 90 at 60
    /// frames per second is 1.5 degrees a frame. The spin branches add or subtract exactly that
    /// amount each frame.
    /// </summary>
    public float speed;
    /// <summary>
    /// Index of the current step in the active branch, starting at 0: steps 0 to 3 for the swings
    /// by way of 0 and 90, 0 to 4 for the swing by way of 270, and 0 to 2 for the direct swing. The
    /// spin branches ignore it. Changing the end angles while running switches branch without
    /// resetting this value, so the new branch resumes at whatever step it holds, and a step the
    /// new branch has no case for leaves the object still.
    /// </summary>
    private int trans;
    /// <summary>
    /// Starts the cycle at xPosLeft. If both flags are set, right is tested first with else in
    /// every step except state 0 of the swing by way of 0, where the two are tested separately and
    /// both run.
    /// </summary>
    public bool left;
    /// <summary>
    /// Starts the cycle at xPosRight; the second end visited is then xPosLeft.
    /// </summary>
    public bool right;
    /// <summary>
    /// Counted down in place only while the object sits on the right end. An exact 0 means no hold,
    /// and the value is refilled from timeRight when a hold ends.
    /// </summary>
    public float waitTimeRight; // right[start]
    /// <summary>
    /// Same for the left end, refilled from timeLeft.
    /// </summary>
    public float waitTimeLeft; // left[start]
    /// <summary>
    /// Delay before the first move of a cycle. It is refilled when the first end's hold ends, so
    /// swings that come back to their first step pause again at the middle angle.
    /// </summary>
    public float waitTimeStart;
    /// <summary>
    /// Copies of the three wait times. The public counters are decremented during play and restored
    /// from these copies.
    /// </summary>
    private float timeRight;
    private float timeLeft;
    private float timeStart;

    /// <summary>
    /// Runs before the first Update, so the copies hold the Inspector values before any countdown
    /// has touched them.
    /// </summary>
    private void Start()
    {
        timeRight = waitTimeRight;
        timeLeft = waitTimeLeft;
        timeStart = waitTimeStart;
    }

    /// <summary>
    /// Only the first matching branch runs each frame, so a pair such as 90 and -90 takes the swing
    /// by way of 0. The spin branches need exactly 0 and ±360.
    /// </summary>
    private void Update()
    {
        // True when one end is in [90, 180) and the other is in (-180, -90], for example 135 and
        // -135. MoveTowardsAngle follows the shorter arc, and between such ends that arc crosses
        // 180. States 1 and 3 therefore stop at 0, which makes the sweep pass through 0 instead:
        // 135 to 0 and 0 to -135 are each 135 degrees the short way.
        if (xPosLeft < 180 && xPosLeft >= 90 && xPosRight <= -90 && xPosRight > -180 || xPosRight < 180 && xPosLeft <= -90 && xPosRight >= 90 && xPosLeft > -180)
        {
            // State 0: wait out the start delay, then move to the end picked by the flags and hold
            // there before going on to state 1.
            if (trans == 0)
            {
                // Counted down only while positive. Once it is 0 or below, the move starts in the
                // same frame rather than the next one.
                if (waitTimeStart > 0)
                {
                    waitTimeStart -= Time.deltaTime;
                }
                if (waitTimeStart <= 0)
                {
                    if (right)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                        // Only z is replaced; x and y are kept as read. z is read back next frame
                        // in [0, 360), which is why every check maps negative angles up by 360.
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        // rot_Angle holds the target in [0, 360) so it can be compared with the
                        // floored z; -135 becomes 225.
                        if (xPosRight < 0)
                        {
                            rot_Angle = 360 + xPosRight;
                        }
                        else if (xPosRight >= 0)
                        {
                            rot_Angle = xPosRight;
                        }
                        // The last step returns the target as given, so a negative angle is
                        // mapped the same way. Arrival is detected by flooring to whole degrees,
                        // so the end angles should be whole numbers. A fractional target such as
                        // 45.5 floors to 45 and never equals 45.5, which stops the cycle in this
                        // step.
                        if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                        {
                            // A hold of exactly 0 passes straight on. A negative hold falls to 0
                            // or below on its first decrement, so it passes after one frame and is
                            // refilled with the same negative value.
                            if (waitTimeRight == 0)
                            {
                                trans = 1;
                            }
                            else
                            {
                                // Decremented only in frames where the floored z matches, so the
                                // hold measures time spent on target. A hold of 1 second at 60
                                // frames per second lasts about 60 frames.
                                waitTimeRight -= Time.deltaTime;
                                if (waitTimeRight <= 0)
                                {
                                    trans = 1;
                                    // Refills the end hold for its next visit and the start delay
                                    // for the pause that state 0 makes after state 3 returns the
                                    // object to 0.
                                    waitTimeRight = timeRight;
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                    // Mirror of the right step for a cycle that begins at xPosLeft, with the same
                    // mapping, hold and refills using the left values.
                    if (left)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosLeft < 0)
                        {
                            rot_Angle = 360 + xPosLeft;
                        }
                        else if (xPosLeft >= 0)
                        {
                            rot_Angle = xPosLeft;
                        }
                        if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                if (right)
                {
                    // Returns to 0 before heading for the other end. Coming down from 135, the
                    // floor matches anywhere in [0, 1). Coming up from 225, z nears 360, whose
                    // floor of 359 never matches, until the last step lands on 0.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 0, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 0;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 2;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 0, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 0;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 2;
                    }
                }
            }
            else if (trans == 2)
            {
                if (right)
                {
                    // Second leg: a cycle begun at the right end now goes to the left end, holds,
                    // and moves on to state 3. Only the end hold is refilled here, because the
                    // start delay was already refilled in state 0.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosLeft < 0)
                    {
                        rot_Angle = 360 + xPosLeft;
                    }
                    else if (xPosLeft >= 0)
                    {
                        rot_Angle = xPosLeft;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        if (waitTimeLeft == 0)
                        {
                            trans = 3;
                        }
                        else
                        {
                            waitTimeLeft -= Time.deltaTime;
                            if (waitTimeLeft <= 0)
                            {
                                trans = 3;
                                waitTimeLeft = timeLeft;
                            }
                        }
                    }
                }
                else if (left)
                {
                    // Mirror for a cycle begun at the left end: the second leg goes to xPosRight
                    // and uses its hold.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosRight < 0)
                    {
                        rot_Angle = 360 + xPosRight;
                    }
                    else if (xPosRight >= 0)
                    {
                        rot_Angle = xPosRight;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        if (waitTimeRight == 0)
                        {
                            trans = 3;
                        }
                        else
                        {
                            waitTimeRight -= Time.deltaTime;
                            if (waitTimeRight <= 0)
                            {
                                trans = 3;
                                waitTimeRight = timeRight;
                            }
                        }
                    }
                }
            }
            else if (trans == 3)
            {
                if (right)
                {
                    // Back to 0, then on to state 0, where the refilled start delay pauses the
                    // object at 0 before the next swing.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 0, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 0;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 0;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 0, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 0;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 0;
                    }
                }
            }
        }
        else if (xPosLeft == 0 && xPosRight == 180 || xPosLeft == 180 && xPosRight == 0)
        {
            // Exactly 0 and 180 are half a turn apart, so neither arc is shorter. This branch
            // stops at 90 between the ends, which keeps the swing on the half that passes 90. The
            // checks floor z without mapping negatives, because 0, 90 and 180 are all
            // non-negative.
            if (trans == 0)
            {
                if (waitTimeStart > 0)
                {
                    waitTimeStart -= Time.deltaTime;
                }
                if (waitTimeStart <= 0)
                {
                    if (right)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosRight < 0)
                        {
                            rot_Angle = 360 + xPosRight;
                        }
                        else if (xPosRight >= 0)
                        {
                            rot_Angle = xPosRight;
                        }
                        // An end of 180 is approached from below, where the floor stays at 179, so
                        // only the final step matches it. An end of 0 is approached from 90 and
                        // matches anywhere in [0, 1).
                        if (Mathf.FloorToInt(angle) == rot_Angle)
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
                                    // State 3 ends at 90, so this refilled delay makes the next
                                    // cycle pause at 90.
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                    else if (left)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosLeft < 0)
                        {
                            rot_Angle = 360 + xPosLeft;
                        }
                        else if (xPosLeft >= 0)
                        {
                            rot_Angle = xPosLeft;
                        }
                        if (Mathf.FloorToInt(angle) == rot_Angle)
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
                if (right)
                {
                    // Middle point between the ends; on arrival the next step heads for the
                    // opposite end.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 90;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 2;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 90;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 2;
                    }
                }
            }
            else if (trans == 2)
            {
                if (right)
                {
                    // Second leg, toward the end not visited in state 0, followed by its hold.
                    // Only that end's counter is refilled.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosLeft < 0)
                    {
                        rot_Angle = 360 + xPosLeft;
                    }
                    else if (xPosLeft >= 0)
                    {
                        rot_Angle = xPosLeft;
                    }
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        if (waitTimeLeft == 0)
                        {
                            trans = 3;
                        }
                        else
                        {
                            waitTimeLeft -= Time.deltaTime;
                            if (waitTimeLeft <= 0)
                            {
                                trans = 3;
                                waitTimeLeft = timeLeft;
                            }
                        }
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosRight < 0)
                    {
                        rot_Angle = 360 + xPosRight;
                    }
                    else if (xPosRight >= 0)
                    {
                        rot_Angle = xPosRight;
                    }
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        if (waitTimeRight == 0)
                        {
                            trans = 3;
                        }
                        else
                        {
                            waitTimeRight -= Time.deltaTime;
                            if (waitTimeRight <= 0)
                            {
                                trans = 3;
                                waitTimeRight = timeRight;
                            }
                        }
                    }
                }
            }
            else if (trans == 3)
            {
                if (right)
                {
                    // Back to 90 and then to state 0, which waits out the start delay at 90 before
                    // swinging out again.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 90;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 0;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, 90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 90;
                    if (Mathf.FloorToInt(angle) == rot_Angle)
                    {
                        trans = 0;
                    }
                }
            }
        }
        else if (xPosLeft == 0 && xPosRight == -180 || xPosLeft == -180 && xPosRight == 0)
        {
            // Ends 0 and -180 are also half a turn apart. Here the middle is -90, held as 270 in
            // rot_Angle. Unlike the other swings, state 0 first moves to the middle, and the start
            // delay runs in state 1 while the object sits at 270, giving five steps, 0 to 4.
            if (trans == 0)
            {
                if (right)
                {
                    // Starting from 0, the first step gives a small negative angle, which maps to
                    // just under 360. After that, z reads back near 360 and falls toward 270,
                    // matching anywhere in [270, 271). From 180, z rises and only the final step
                    // matches.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, -90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 270;
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        trans = 1;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, -90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 270;
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        trans = 1;
                    }
                }
            }
            else if (trans == 1)
            {
                // The start delay runs here, after the object has reached the middle, rather than
                // before the first move as in the other swings.
                if (waitTimeStart > 0)
                {
                    waitTimeStart -= Time.deltaTime;
                }
                if (waitTimeStart <= 0)
                {
                    if (right)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosRight < 0)
                        {
                            rot_Angle = 360 + xPosRight;
                        }
                        else if (xPosRight >= 0)
                        {
                            rot_Angle = xPosRight;
                        }
                        // A -180 end maps to rot_Angle 180; z falls from 270 toward it and matches
                        // anywhere in [180, 181). A 0 end is approached from 270 upward, so z
                        // nears 360 and only the final step, landing on 0, matches.
                        if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                                    // Refilling the start delay makes the next visit to state 1
                                    // pause at 270 again.
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                    else if (left)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosLeft < 0)
                        {
                            rot_Angle = 360 + xPosLeft;
                        }
                        else if (xPosLeft >= 0)
                        {
                            rot_Angle = xPosLeft;
                        }
                        if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                }
            }
            else if (trans == 2)
            {
                if (right)
                {
                    // Back to the middle at 270 before the opposite end.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, -90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 270;
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        trans = 3;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, -90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 270;
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        trans = 3;
                    }
                }
            }
            else if (trans == 3)
            {
                if (right)
                {
                    // Opposite end and its hold; only that end's counter is refilled.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosLeft < 0)
                    {
                        rot_Angle = 360 + xPosLeft;
                    }
                    else if (xPosLeft >= 0)
                    {
                        rot_Angle = xPosLeft;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        if (waitTimeLeft == 0)
                        {
                            trans = 4;
                        }
                        else
                        {
                            waitTimeLeft -= Time.deltaTime;
                            if (waitTimeLeft <= 0)
                            {
                                trans = 4;
                                waitTimeLeft = timeLeft;
                            }
                        }
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosRight < 0)
                    {
                        rot_Angle = 360 + xPosRight;
                    }
                    else if (xPosRight >= 0)
                    {
                        rot_Angle = xPosRight;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        if (waitTimeRight == 0)
                        {
                            trans = 4;
                        }
                        else
                        {
                            waitTimeRight -= Time.deltaTime;
                            if (waitTimeRight <= 0)
                            {
                                trans = 4;
                                waitTimeRight = timeRight;
                            }
                        }
                    }
                }
            }
            else if (trans == 4)
            {
                if (right)
                {
                    // Returns to 270 and hands over to state 0. Because z is already 270, state 0
                    // matches at once and moves on to state 1 the next frame.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, -90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 270;
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        trans = 0;
                    }
                }
                else if (left)
                {
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, -90, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    rot_Angle = 270;
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
                    {
                        trans = 0;
                    }
                }
            }
        }
        else if (xPosLeft == 0 && xPosRight == 360 || xPosLeft == 0 && xPosRight == -360)
        {
            // Only z is added to, so any x or y rotation stays as it is.
            transform.eulerAngles += new Vector3(0, 0, speed * Time.deltaTime);
        }
        else if (xPosLeft == 360 && xPosRight == 0 || xPosLeft == -360 && xPosRight == 0)
        {
            // Counterpart of the branch above, for 360 or -360 held in xPosLeft: z falls by speed
            // * Time.deltaTime each frame. Neither spin branch uses trans, the flags or the waits.
            transform.eulerAngles -= new Vector3(0, 0, speed * Time.deltaTime);
        }
        else
        {
            // Any other pair moves straight between the ends along the shorter arc. State 0 waits
            // out the start delay, goes to the first end and holds there. States 1 and 2 then
            // alternate between the other end and the first one, each with its hold. No step here
            // sets trans back to 0.
            if (trans == 0)
            {
                if (waitTimeStart > 0)
                {
                    waitTimeStart -= Time.deltaTime;
                }
                if (waitTimeStart <= 0)
                {
                    if (right)
                    {
                        // The first end is reached along the shorter arc from wherever z starts,
                        // so this first move may cross 0 or 180 depending on the starting
                        // rotation.
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosRight < 0)
                        {
                            rot_Angle = 360 + xPosRight;
                        }
                        else if (xPosRight >= 0)
                        {
                            rot_Angle = xPosRight;
                        }
                        if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                                    // States 1 and 2 never return to state 0, so in this branch
                                    // the refilled start delay is not counted down again.
                                    waitTimeStart = timeStart;
                                }
                            }
                        }
                    }
                    else if (left)
                    {
                        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                        if (xPosLeft < 0)
                        {
                            rot_Angle = 360 + xPosLeft;
                        }
                        else if (xPosLeft >= 0)
                        {
                            rot_Angle = xPosLeft;
                        }
                        if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                if (right)
                {
                    // Example with ends 30 and -45 and right set: z goes to 30 and holds, then
                    // goes to 315, the rot_Angle for -45, by the 75-degree arc through 0, and then
                    // back.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosLeft < 0)
                    {
                        rot_Angle = 360 + xPosLeft;
                    }
                    else if (xPosLeft >= 0)
                    {
                        rot_Angle = xPosLeft;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                    // Mirror for a cycle begun at the left end: this leg goes to xPosRight and
                    // uses its hold.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosRight < 0)
                    {
                        rot_Angle = 360 + xPosRight;
                    }
                    else if (xPosRight >= 0)
                    {
                        rot_Angle = xPosRight;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                if (right)
                {
                    // Returns to the first end and holds there; on arrival the cycle goes back to
                    // state 1 rather than state 0.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosRight, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosRight < 0)
                    {
                        rot_Angle = 360 + xPosRight;
                    }
                    else if (xPosRight >= 0)
                    {
                        rot_Angle = xPosRight;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
                    // Mirror of state 2 for a cycle begun at the left end: back to xPosLeft, hold,
                    // then state 1 again.
                    float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.z, xPosLeft, speed * Time.deltaTime);
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
                    if (xPosLeft < 0)
                    {
                        rot_Angle = 360 + xPosLeft;
                    }
                    else if (xPosLeft >= 0)
                    {
                        rot_Angle = xPosLeft;
                    }
                    if (Mathf.FloorToInt(angle < 0 ? 360 + angle : angle) == rot_Angle)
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
    }
}
