/*
 * Moves the object in local space along x, y or both with a repeating triangle wave each physics
 * step; each axis has its own phase offset and both share one speed.
 */
using UnityEngine;

public class PingPong : MonoBehaviour
{
    public float pongX;
    public float pongY;
    public float offsetpongX;
    public float offsetpongY;
    public float pongSpeed;

    void Start()
    {
    }

    void FixedUpdate()
    {
        if (pongX != 0 && pongY != 0)
        {
            // With pongX 2, pongSpeed 1 and no offset, x at 3 seconds is PingPong(3, 2) = 1. When
            // both lengths are zero no branch runs and the object stays put.
            transform.localPosition = new Vector3(Mathf.PingPong((Time.time - offsetpongX) * pongSpeed, pongX), Mathf.PingPong((Time.time - offsetpongY) * pongSpeed, pongY), transform.localPosition.z); 
        }
        else if (pongX != 0 && pongY == 0)
        {
            transform.localPosition = new Vector3(Mathf.PingPong((Time.time - offsetpongX) * pongSpeed, pongX), transform.localPosition.y, transform.localPosition.z);
        }
        else if (pongX == 0 && pongY != 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong((Time.time - offsetpongY) * pongSpeed, pongY), transform.localPosition.z);
        }
    }
}
