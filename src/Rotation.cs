/*
 * Spins the object about z at a fixed rate each physics step, zeroing the x and y rotation.
 */
using UnityEngine;


public class Rotation : MonoBehaviour
{
    private float zRotation;
    public float speed;

    void Start()
    {

    }

    void FixedUpdate()
    {
        zRotation += speed * Time.deltaTime * 60;
        transform.eulerAngles = new Vector3(0, 0, zRotation);
    }
}
