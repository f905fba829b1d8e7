/*
 * Drives an Animator from repeated UpDown calls, each handled by a coroutine after a 0.01-second
 * wait and ignored on the main menu level. The touchCount field picks the animation step, so each
 * call advances it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UpDownMenu : MonoBehaviour {

    private Animator upDownAnim;
    public int touchCount;
    private GameManager manager;



    void Awake()
    {      
        manager = GameManager.instance;
    }
    // Use this for initialization
    void Start () 
    {
        upDownAnim = GetComponent<Animator>();
    }

    public void UpDown() 
    {
        StartCoroutine("PlayAnim");
    }

    private IEnumerator PlayAnim() 
    {
        yield return new WaitForSeconds(0.01f);

        if (manager.activeLevel != LevelTypes.MainMenu)
        {

            if (!manager.activeMenu)
            {
                // The first call fires "Start". After that, odd counts set UpDown true and even
                // counts set it false. For example, counts 1, 2, 3 give true, false, true.
                if (touchCount == 0)
                {

                    upDownAnim.SetTrigger("Start");
                    touchCount += 1;
                }

                else if (touchCount % 2 == 1)
                {

                    upDownAnim.SetBool("UpDown", true);
                    touchCount += 1;
                }
                else if (touchCount % 2 == 0 && touchCount != 0)
                {

                    upDownAnim.SetBool("UpDown", false);
                    touchCount += 1;
                }
            }
            else if (manager.activeMenu && touchCount != 0)
            {
                upDownAnim.SetBool("UpDown", true);
                // With a menu open, UpDown is forced true. Setting the count to 2 makes the next
                // call take the even branch and set it false.
                touchCount = 2;
            }
        }
    }
}
