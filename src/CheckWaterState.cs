/*
 * Reports whether the water prop inside this trigger zone is in the state the zone expects: cloud,
 * water or ice. Start keeps only the first set flag, in the order water, ice, cloud. OnTriggerStay
 * rewrites iscorrect on each physics step from the matching GenericWaterProp flag.
 */
using UnityEngine;

public class CheckWaterState : MonoBehaviour
{
    public bool iscorrect;
    public bool water;
    public bool ice;
    public bool cloud;
    // Start is called before the first frame update
    void Start()
    {
        if (water)
        {
            ice = false;
            cloud = false;
        }else if (ice)
        {
            water = false;
            cloud = false;
        }
        else if (cloud)
        {
            water = false;
            ice = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerStay(Collider other)
    {
        // If no flag is set, iscorrect is left unchanged. A collider without GenericWaterProp
        // makes GetComponent return null and the flag access throw.
        if (cloud)
        {
            if (other.gameObject.GetComponent<GenericWaterProp>().isCloud)
            {
                iscorrect = true;
            }
            else
            {
                iscorrect = false;
            }
        }
        else if (water)
        {
            if (other.gameObject.GetComponent<GenericWaterProp>().isWater)
            {
                iscorrect = true;
            }
            else
            {
                iscorrect = false;
            }
        }
        else if (ice)
        {
            if (other.gameObject.GetComponent<GenericWaterProp>().isIce)
            {
                iscorrect = true;
            }
            else
            {
                iscorrect = false;

            }
        }
    }
}
