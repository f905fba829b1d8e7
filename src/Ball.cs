/*
 * Runs one ball in a drag-to-aim, release-to-shoot game. Update turns a mouse press, drag and
 * release on this ball into an aim direction and a shot. FixedUpdate moves the ball and plays the
 * black-hole, merge and death-zone animations that the collision and trigger callbacks switch on.
 * Every ball reads and writes shared flags on GameManager.instance, such as shoot, activeMenu and
 * the tutorial flags, so no drag can start while shoot is true. On level 1, tutorial flags decide
 * which ball may be picked.
 */
using System;
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Set when a press lands on this ball and cleared on release or Restart; the drag and release
    /// branches of Update run only while it is true.
    /// </summary>
    public bool isDragging;

    /// <summary>
    /// startPos is the ball's position at the press and endPos is the pointer's current world
    /// point; the aim runs from startPos to endPos.
    /// </summary>
    private Vector2 startPos;
    private Vector2 endPos;
    private Vector2 clickVec;

    /// <summary>
    /// Angle of the aim vector from Atan2, in the range -180 to 180 before snapping.
    /// </summary>
    private float angleInDegrees;

    public int count;

    private GameManager manager;

    /// <summary>
    /// Becomes true once the drag exceeds 0.3 units; on release it decides whether the shot fires,
    /// and FixedUpdate moves the ball only while it and manager.shoot are both true.
    /// </summary>
    public bool localShoot;

    private float distance;

    /// <summary>
    /// These flags choose the FixedUpdate animation; the black-hole and merge branches are
    /// exclusive with flight, while the death-zone block runs on its own.
    /// </summary>
    private bool isBlackHole;

    private bool isActiveBall;

    private bool isDeathZone;

    public GameObject blackHole;

    /// <summary>
    /// One timer shared by all three animations; each animation resets it to zero when it ends.
    /// </summary>
    private float animTime;

    /// <summary>
    /// activeScale and passiveScale are captured at the moment of a merge; blackHoleScale is
    /// captured on leaving the death zone so the hole can shrink back to it.
    /// </summary>
    private Vector3 activeScale;
    private Vector3 passiveScale;
    private Vector3 blackHoleScale;

    public bool tutorialFirstBall;
    public bool tutorialSecondBall;

    /// <summary>
    /// Set on hitting a CornerWall so OnCollisionStay2D applies one more reflection on a later
    /// contact step.
    /// </summary>
    private bool trigger;

    /// <summary>
    /// Direction of travel, taken from transform.right; speed is in units per second.
    /// </summary>
    private Vector3 velocity;
    private float speed;

    private void Awake()
    {
        // Gives velocity the facing direction before any shot sets it again on release.
        velocity = transform.right;
        speed = 5f;
    }

    void Start()
    {
        // Found by tag at start; OnCollisionEnter2D replaces it with the hole actually hit.
        blackHole = GameObject.FindGameObjectWithTag("BlackHole");
        manager = GameManager.instance;

        // Restart resets this ball's state whenever the manager raises its restart event.
        manager.restartHandler += Restart;
    }

    private void Update()
    {
        // A new press is handled only while no shot is in flight.
        if (Input.GetMouseButtonDown(0) && !manager.shoot)
        {
            Vector2 mousePos2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction raycast returns the collider lying under the pointer's world point.
            RaycastHit2D hit = Physics2D.Raycast(mousePos2, Vector2.zero, Mathf.Infinity);

            if (hit.collider == null)
            {
                // Clicking empty space clears the menu flag and ends the press handling.
                manager.activeMenu = false;
                return;
            }
            else if (hit.transform.gameObject == gameObject && manager.Level != 1)
            {
                // Outside level 1, any ball under the pointer can start a drag.
                startPos = new Vector2(transform.position.x, transform.position.y);
                isDragging = true;
                manager.shoot = false;
                manager.activeMenu = true;
                localShoot = false;

                // Collapses all aim cursors onto the ball so the first drag frame starts from zero
                // length.
                manager.aimParentCursor.transform.position = transform.position;

                for (int i = 0; i < manager.aimCursors.Length; i++)
                {
                    manager.aimCursors[i].transform.localPosition = Vector3.zero;
                }

                manager.aimParentCursor.SetActive(true);

                // Makes the body dynamic; a release that does not shoot sets it back to kinematic.
                GetComponent<Rigidbody2D>().isKinematic = false; 
                SoundManager.instance.PlaySingle(1);
            }
            else if (hit.transform.gameObject == gameObject && manager.Level == 1 && tutorialFirstBall == true && manager.firstTutorialActive == true)
            {
                // On level 1 during the first tutorial step, only the ball marked
                // tutorialFirstBall can be picked, and the hand hint animation is switched off.
                startPos = new Vector2(transform.position.x, transform.position.y);
                isDragging = true;
                manager.shoot = false;
                manager.activeMenu = true;
                localShoot = false;

                manager.firstBallActive = true;
                manager.tutorialHand.SetBool("HandAction01", false);

                manager.aimParentCursor.transform.position = transform.position;

                for (int i = 0; i < manager.aimCursors.Length; i++)
                {
                    manager.aimCursors[i].transform.localPosition = Vector3.zero;
                }

                manager.aimParentCursor.SetActive(true);

                GetComponent<Rigidbody2D>().isKinematic = false;
                SoundManager.instance.PlaySingle(1);

            }

            else if (hit.transform.gameObject == gameObject && manager.Level == 1 && tutorialSecondBall == true && manager.secondTutorialActive == true)
            {
                // Same as the first tutorial branch, but for the ball marked tutorialSecondBall
                // during the second step.
                startPos = new Vector2(transform.position.x, transform.position.y);
                isDragging = true;
                manager.shoot = false;
                manager.activeMenu = true;
                localShoot = false;

                manager.aimParentCursor.transform.position = transform.position;

                for (int i = 0; i < manager.aimCursors.Length; i++)
                {
                    manager.aimCursors[i].transform.localPosition = Vector3.zero;
                }

                manager.aimParentCursor.SetActive(true);

                manager.secondBallActive = true;
                manager.aimParentCursor.SetActive(true);

                manager.tutorialHand.SetBool("HandAction02", false);

                GetComponent<Rigidbody2D>().isKinematic = false;
                SoundManager.instance.PlaySingle(1);
            }
        }

        else if (Input.GetMouseButton(0) && isDragging && !manager.shoot)
        {
            endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            distance = Vector2.Distance(startPos, endPos);

            // Example: a drag from (0,0) to (1,1) gives 45 degrees.
            angleInDegrees = Mathf.Rad2Deg * Mathf.Atan2(endPos.y - startPos.y, endPos.x - startPos.x);

            manager.aimParentCursor.transform.position = transform.position;

            // A drag of 0.3 units or less counts as no shot and hides the aim cursors; a longer
            // drag arms the shot and shows them.
            if (distance <= 0.3f)
            {
                localShoot = false;

                if (manager.aimParentCursor.activeSelf == true)
                {
                    manager.aimParentCursor.SetActive(false);
                }
            }

            else if (distance > 0.3f)
            {
                localShoot = true;

                if (manager.aimParentCursor.activeSelf == false)
                {
                    manager.aimParentCursor.SetActive(true);
                }
            }

            // The drag length is scaled by 1.8 and capped at 20; a 2-unit drag gives 3.6, and a
            // 12-unit drag gives 21.6, which is clamped to 20.
            distance = Mathf.Clamp(distance * 1.8f, 0, 20f);

            // Snaps angles within 2 degrees of an axis onto it. For example, 1.5 becomes 0, 91
            // becomes 90 and -179 becomes 180. An angle of -89 becomes 270, which points the same
            // way as -90.
            if (angleInDegrees <= 2 && angleInDegrees >= 0 || angleInDegrees < 0 && angleInDegrees >= -2)
                angleInDegrees = 0;

            else if (angleInDegrees <= 90 && angleInDegrees >= 88 || (angleInDegrees <= 92 && angleInDegrees > 90))
                angleInDegrees = 90;

            else if (angleInDegrees <= 180 && angleInDegrees >= 178 || (angleInDegrees <= -178 && angleInDegrees >= -180))
                angleInDegrees = 180;

            else if ((angleInDegrees <= -90 && angleInDegrees >= -92) || (angleInDegrees <= -88 && angleInDegrees > -90))
                angleInDegrees = 270;

            manager.aimParentCursor.transform.eulerAngles = new Vector3(0, 0, angleInDegrees);
            // Rotating the ball sets transform.right, which becomes the shot direction on release.
            transform.eulerAngles = new Vector3(0, 0, angleInDegrees);

            for (int i = 0; i < manager.aimCursors.Length; i++)
            {
                // Cursor i sits at distance*i/15 along the aim; with distance 3, cursor 5 sits 1
                // unit from the ball.
                manager.aimCursors[i].transform.localPosition = Vector3.right * distance * i / 15;
            }
        }

        else if (Input.GetMouseButtonUp(0) && !manager.shoot && isDragging == true)
        {
            // The shot direction is the ball's final rotation from the drag.
            velocity = transform.right;
            manager.aimParentCursor.SetActive(false);

            if (localShoot)
            {
                manager.activeMenu = true;
                GetComponent<BulletFireScript>().SpawnTrace();

                // The ActiveBall tag lets a ball that is struck recognise this one as the mover in
                // OnCollisionEnter2D, and manager.shoot blocks new presses until an animation
                // clears it.
                gameObject.tag = "ActiveBall";
                manager.shoot = true;

                if (manager.Level == 1)
                {
                    if (manager.firstTutorialActive)
                    {
                        manager.firstBallActive = true;
                    }

                    else if (manager.secondTutorialActive)
                    {
                        manager.secondBallActive = true;
                    }
                }

            }

            else if (!localShoot)
            {
                // A cancelled shot makes the body kinematic again; on level 1 it also restores the
                // hand hint for the current tutorial step.
                manager.activeMenu = false;
                GetComponent<Rigidbody2D>().isKinematic = true;

                if (manager.Level == 1)
                {
                    if (manager.firstTutorialActive)
                    {
                        manager.firstBallActive = false;
                        manager.tutorialHand.SetBool("HandAction01", true);
                    }

                    else if (manager.secondTutorialActive)
                    {
                        manager.secondBallActive = false;
                        manager.tutorialHand.SetBool("HandAction02", true);
                    }
                }
            }

            isDragging = false;
        } 
    }

    private void FixedUpdate()
    {
        // Flight runs only while a shot is armed and no absorb or death animation is running.
        if (manager.shoot && localShoot && !isBlackHole && !isDeathZone)
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step, so the ball covers 5 units
            // per second along velocity.
            transform.position += velocity * Time.deltaTime * speed;
        }

        else if (isBlackHole)
        {
            // Black-hole absorb takes one second. The ball orbits the hole at 400 degrees per
            // second and drifts toward it. It starts shrinking after 0.5 s, and after 0.8 s its
            // child sprite fades toward transparent.
            animTime += Time.deltaTime;

            if (animTime < 1)
            {
                transform.RotateAround(blackHole.transform.position, -Vector3.forward, Time.deltaTime * 400f);
                transform.position = Vector2.Lerp(transform.position, blackHole.transform.position, Time.deltaTime);

                if (animTime > 0.5f)
                {
                    transform.localScale = Vector2.Lerp(transform.localScale, Vector3.zero, Time.deltaTime);
                }

                if (animTime > 0.8f)
                {
                    transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.Lerp(transform.GetChild(0).GetComponent<SpriteRenderer>().color, new Color(1f, 1f, 1f, 0), Time.deltaTime * 3f);
                    GetComponent<BulletFireScript>().SpawnCancelInvoke();
                }
            }

            else if (animTime >= 1f)
            {
                // After one second the ball is hidden and its collider, disabled on entry, is
                // turned back on. shoot is released and TotalBallCount is incremented.
                gameObject.SetActive(false);
                GetComponent<CircleCollider2D>().enabled = true;
                isBlackHole = false;
                animTime = 0f;
                manager.shoot = false;

                GameManager.instance.TotalBallCount++;

                if (manager.Level == 1)
                {
                    manager.firstBallActive = false;
                    manager.secondBallActive = false;
                    manager.tutorialCursorParent.SetActive(false);
                }
            }
        }

        else if (isActiveBall)
        {
            // Merge animation: each axis targets sqrt(a² + p²) of the two captured scales, so 3
            // and 4 give 5. The ball first pulses toward 1.25 times that target, then toward 0.8
            // times, then settles on it. When the incoming ball was larger, the first two phases
            // scale the current size by 1.2 and then 0.8 instead.
            animTime += Time.deltaTime;

            if (animTime < 0.1f)
            {
                if (activeScale.x <= passiveScale.x)
                {
                    transform.localScale = Vector3.MoveTowards(
                    transform.localScale,
                    new Vector3(Mathf.Sqrt(Mathf.Pow(activeScale.x, 2f) + Mathf.Pow(passiveScale.x, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.y, 2f) + Mathf.Pow(passiveScale.y, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.z, 2f) + Mathf.Pow(passiveScale.z, 2f))) * 1.25f,
                    Time.deltaTime * 10f);
                }

                else
                {
                    transform.localScale = Vector3.MoveTowards(
                    transform.localScale,
                    transform.localScale * 1.2f,
                    Time.deltaTime * 10f);
                }
            }

            else if (animTime >= 0.1f && animTime < 0.2f)
            {
                if (activeScale.x <= passiveScale.x)
                {
                    transform.localScale = Vector3.MoveTowards(
                    transform.localScale,
                    new Vector3(Mathf.Sqrt(Mathf.Pow(activeScale.x, 2f) + Mathf.Pow(passiveScale.x, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.y, 2f) + Mathf.Pow(passiveScale.y, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.z, 2f) + Mathf.Pow(passiveScale.z, 2f))) * 0.8f,
                    Time.deltaTime * 10f);
                }

                else
                {
                    transform.localScale = Vector3.MoveTowards(
                    transform.localScale,
                    transform.localScale * 0.8f,
                    Time.deltaTime * 10f);
                }
            }

            else if (animTime >= 0.2f && animTime < 0.6f)
            {
                if (activeScale.x <= passiveScale.x)
                {
                    transform.localScale = Vector3.MoveTowards(
                    transform.localScale,
                    new Vector3(Mathf.Sqrt(Mathf.Pow(activeScale.x, 2f) + Mathf.Pow(passiveScale.x, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.y, 2f) + Mathf.Pow(passiveScale.y, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.z, 2f) + Mathf.Pow(passiveScale.z, 2f))),
                    Time.deltaTime * 8f);
                }

                else
                {
                    transform.localScale = Vector3.MoveTowards(
                    transform.localScale,
                    new Vector3(Mathf.Sqrt(Mathf.Pow(activeScale.x, 2f) + Mathf.Pow(passiveScale.x, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.y, 2f) + Mathf.Pow(passiveScale.y, 2f)),
                    Mathf.Sqrt(Mathf.Pow(activeScale.z, 2f) + Mathf.Pow(passiveScale.z, 2f))),
                    Time.deltaTime * 12f);
                }
            }

            else if (animTime >= 0.6f)
            {
                // After 0.6 s the merge ends and shoot is cleared, which lets the next press start
                // a drag.
                isActiveBall = false;
                animTime = 0;
                manager.shoot = false;
                localShoot = false;
            }
        }

        // Not chained with else, so the death animation runs in the same step as whichever branch
        // ran above.
        if (isDeathZone)
        {
            animTime += Time.deltaTime;

            if (animTime < 0.5f)
            {
                // The hole swells toward 1.5 for half a second, then returns to the scale captured
                // on leaving the death zone.
                blackHole.transform.localScale = Vector3.Lerp(blackHole.transform.localScale, new Vector3(1.5f, 1.5f, 1.5f), Time.deltaTime * 8);
            }
            else if (animTime >= 0.5f && animTime < 1f)
            {
                blackHole.transform.localScale = Vector3.MoveTowards(blackHole.transform.localScale, blackHoleScale, Time.deltaTime * 12);
            }
            else if (animTime >= 1f)
            {
                isDeathZone = false;
                animTime = 0;
                // Undoes the front sorting order and disabled collider set in OnTriggerExit2D.
                blackHole.GetComponent<SpriteRenderer>().sortingOrder = 3;
                blackHole.GetComponent<CircleCollider2D>().enabled = true;
                GetComponent<BulletFireScript>().SpawnCancelInvoke();

                if (manager.Level == 1)
                {
                    manager.tutorialCursorParent.SetActive(false);
                    manager.secondTutorialActive = false;
                    manager.secondBallActive = false;
                    manager.firstBallActive = false;
                }

            }

            // The level's restart fires only on steps where animTime lands in this 0.03 s window,
            // during the black hole's shrink-back phase.
            if (animTime >= 0.6f && animTime < 0.63f)
            {
                GameManager.instance.Restart();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Hitting a stationary ball disarms this ball's flight.
        if (collision.gameObject.CompareTag("PassiveBall"))
        {
            localShoot = false;
            GetComponent<BulletFireScript>().SpawnCancelInvoke();
        }
        else if (collision.gameObject.CompareTag("ActiveBall"))
        {
            // This ball is the one struck by the moving ball. The mover is hidden and counted, and
            // both scales are recorded for the merge animation. On level 1 the tutorial advances
            // to its second step, with this ball as the second tutorial ball.
            GameManager.instance.TotalBallCount++;
            collision.gameObject.SetActive(false);

            passiveScale = transform.localScale;
            activeScale = collision.transform.localScale;
            isActiveBall = true;
            SoundManager.instance.PlaySingle(2);
            manager.activeMenu = false;

            GetComponent<BulletFireScript>().SpawnCancelInvoke();

            if (manager.Level == 1)
            {
                tutorialSecondBall = true;
                manager.firstBallActive = false;
                manager.firstTutorialActive = false;
                manager.secondTutorialActive = true;
                GameManager.instance.tutorialHand.SetBool("HandAction01", false);
            }

        }

        else if (collision.gameObject.CompareTag("Wall"))
        {
            SoundManager.instance.PlaySingle(3);

            foreach (ContactPoint2D contact in collision.contacts)
            {
                // 2(v·n)n − v mirrors v about the normal, and negating it gives the bounce v −
                // 2(v·n)n. With v = (1,0) and n = (-1,0), the result is (-1,0). Each contact point
                // applies the reflection again.
                velocity = 2 * Vector3.Dot(velocity, Vector3.Normalize(contact.normal)) * Vector3.Normalize(contact.normal) - velocity;
                velocity *= -1f;
            }
        }

        else if (collision.gameObject.CompareTag("CornerWall"))
        {
            SoundManager.instance.PlaySingle(3);

            foreach (ContactPoint2D contact in collision.contacts)
            {
                velocity = 2 * Vector3.Dot(velocity, Vector3.Normalize(contact.normal)) * Vector3.Normalize(contact.normal) - velocity;
                velocity *= -1f;
            }
            // Arms one extra reflection in OnCollisionStay2D for corner hits.
            trigger = true;
        }

        else if (collision.gameObject.CompareTag("BlackHole"))
        {
            // The ball's collider is disabled so nothing else collides during the absorb, and
            // blackHole is set to the hole that was hit for the orbit animation.
            isBlackHole = true;
            blackHole = collision.gameObject;
            GetComponent<CircleCollider2D>().enabled = false;
            localShoot = false;
            SoundManager.instance.PlaySingle(4);

            if (manager.Level == 1)
            {
                manager.firstTutorialActive = false;
                manager.secondTutorialActive = false;
                manager.tutorialHand.SetBool("HandAction02", false);
                manager.tutorialHandGO.SetActive(false);
            }

        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // Applies the corner reflection once more and then clears trigger, so a lasting contact
        // does not keep flipping the direction.
        if (collision.gameObject.CompareTag("CornerWall") && trigger)
        {
            foreach (ContactPoint2D contact in collision.contacts)
            {
                velocity = 2 * Vector3.Dot(velocity, Vector3.Normalize(contact.normal)) * Vector3.Normalize(contact.normal) - velocity;
                velocity *= -1f;
            }

            trigger = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving the DeathZone trigger stops the ball and starts the death animation. The hole's
        // collider is disabled, its current scale saved and its sorting order raised to 10 so it
        // draws in front.
        if (collider.CompareTag("DeathZone"))
        {
            localShoot = false;
            isDeathZone = true;
            manager.shoot = false;
            blackHole.GetComponent<CircleCollider2D>().enabled = false;
            blackHoleScale = blackHole.transform.localScale;
            blackHole.GetComponent<SpriteRenderer>().sortingOrder = 10;
            manager.activeMenu = false;
            SoundManager.instance.PlaySingle(5);
        }
    }

    /// <summary>
    /// Subscribed to the manager's restart event. It clears this ball's drag, shot, absorb and
    /// merge flags, hides the aim cursors, resets the level-1 tutorial state and calls
    /// SpawnCancelInvoke. isDeathZone and animTime are left as they are, so a death animation that
    /// triggered the restart keeps running until its one-second end.
    /// </summary>
    public void Restart()
    {
        localShoot = false;
        isDragging = false;
        isBlackHole = false;
        isActiveBall = false;
        manager.activeMenu = false;
        manager.aimParentCursor.SetActive(false);
        if (manager.Level == 1)
        {
            manager.tutorialCursorParent.SetActive(false);
            manager.secondTutorialActive = false;
            manager.secondBallActive = false;
            manager.firstBallActive = false;
            manager.tutorialHand.SetBool("HandAction02", false);
            manager.tutorialHand.SetBool("HandAction01", false);
        }
        GetComponent<BulletFireScript>().SpawnCancelInvoke();
    }
}
