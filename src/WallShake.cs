using UnityEngine;

/// <summary>
/// Animator side of the wall shake, driven by an animation event.
/// </summary>
public class WallShake : MonoBehaviour
{
    private Animator wallAnim;

    void Start()
    {
        wallAnim = GetComponent<Animator>();
    }

    /// <summary>
    /// Sets the Shake trigger again when the clip's event fires, so the shake can replay itself.
    /// </summary>
    public void FinishAnim(AnimationEvent animationEvent)
    {
        wallAnim.SetTrigger("Shake");
    }
}
