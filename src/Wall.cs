using UnityEngine;

/// <summary>
/// Plays the Shake animation on the first child when a ball tagged "ActiveBall" hits.
/// </summary>
public class Wall : MonoBehaviour
{
    private Animator wallAnim; // for animate the wall (each balls hit)

    void Start()
    {
        // Needs an Animator on the first child; with no child, GetChild throws.
        wallAnim = transform.GetChild(0).GetComponent<Animator>();
        // with this way code wont be alter when instantiate copy of it at runtime
    }

    private void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.gameObject.CompareTag("ActiveBall"))
        {
            wallAnim.SetTrigger("Shake");
        }
    }
    
}
