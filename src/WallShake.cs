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
    /// Clears the Shake trigger when the clip's event fires, so the shake plays once per hit.
    /// </summary>
    public void FinishAnim(AnimationEvent animationEvent)
    {
        wallAnim.ResetTrigger("Shake");
    }
}
