using UnityEngine;

public class BulletFireScript : MonoBehaviour
{
    public int index;

    public void SpawnTrace()
    {
        // Starts laying the trail at once with one new sprite every 0.04 seconds, each call going
        // through SpawnTracePlacement until the pool is used up.
        InvokeRepeating("SpawnTracePlacement", 0f, 0.04f);
    }

    public void SpawnTracePlacement()
    {
        ////this spawns the object at each postion
        if (index < NewObjectPooler.current.pooledAmount)
        {
            NewObjectPooler.current.pooledOBJS[index].transform.position = transform.position;
            // Scale and alpha both grow with index, so with index 0 the sprite is 0.003 wide at
            // alpha 0.1 and with index 4 it is 0.015 wide at alpha 0.5.
            NewObjectPooler.current.pooledOBJS[index].transform.localScale = new Vector3(0.003f * (index + 1), 0.003f * (index + 1), 0.003f * (index + 1));
            NewObjectPooler.current.pooledOBJS[index].GetComponent<SpriteRenderer>().color = new Color(0.9372f, 0.2352f, 0.247f, 0.1f * (index + 1));
            NewObjectPooler.current.pooledOBJS[index].SetActive(true);
            index++;
        }
        // Placement stops one short of pooledAmount, so the last pooled object is not placed here
        // and the scaling pass takes over when index reaches pooledAmount - 1.
        if (index == NewObjectPooler.current.pooledAmount-1)
        {
            ////after the object trace is made it enables the repeat to slow down the trace
            CancelInvoke("SpawnTracePlacement");
            // Switches from laying the trail to shifting it each tick, and resets index so a later
            // SpawnTrace starts again from the first pooled object.
            InvokeRepeating("SpawnScale", 0f, 0.04f);
            index = 0;
        }
    }

    public void SpawnScale()
    {
        // The first object passes through the last slot on its way to the one before it, so the
        // last slot's own object, never placed, is kept and put back.
        GameObject last = NewObjectPooler.current.pooledOBJS[NewObjectPooler.current.pooledAmount - 1];
        for (int i = 0; i < NewObjectPooler.current.pooledAmount; i++)
        {
            if(i == 0)
            {
                ////this moves the trace along assigning object itself and resetting the trace to look sporadic
                NewObjectPooler.current.pooledOBJS[i + NewObjectPooler.current.pooledAmount - 1] = NewObjectPooler.current.pooledOBJS[i];
                NewObjectPooler.current.pooledOBJS[i + NewObjectPooler.current.pooledAmount - 1].transform.position = transform.position;
            }
            if (i < NewObjectPooler.current.pooledAmount - 1)
            {
                ////this assigns the objects higher up in the chain to have smaller delay running the chain of object forward in time
                NewObjectPooler.current.pooledOBJS[i] = NewObjectPooler.current.pooledOBJS[i+1];
                NewObjectPooler.current.pooledOBJS[i].transform.localScale = new Vector3(0.003f*(i+1), 0.003f*(i+1), 0.003f*(i+1));
                NewObjectPooler.current.pooledOBJS[i].GetComponent<SpriteRenderer>().color = new Color(0.9372f, 0.2352f, 0.247f, 0.1f * (i+1));
            }
        }
        NewObjectPooler.current.pooledOBJS[NewObjectPooler.current.pooledAmount - 1] = last;
    }

    public void SpawnCancelInvoke()
    {
        ////this toggles the trace chain to stay off plus the function should only use repeat invoke
        CancelInvoke("SpawnScale");
        CancelInvoke("SpawnTracePlacement");
        index = 0;
        // Hides every pooled object so that no part of the trail stays visible after it is
        // switched off.
        for (int i = 0; i < NewObjectPooler.current.pooledAmount; i++)
        {
            NewObjectPooler.current.pooledOBJS[i].SetActive(false);
        }
    }

}
