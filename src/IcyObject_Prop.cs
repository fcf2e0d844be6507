using UnityEngine;

/// <summary>
/// Child 0, the ice overlay, is shown while isicy is set. Hot removes it and cold restores it, and
/// shots are not destroyed.
/// </summary>
public class IcyObject_Prop : MonoBehaviour
{
    public bool isicy;

    // Start is called before the first frame update
    void Start()
    {
        isicy = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isicy)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.transform.tag == "Hot")
        {
            isicy = false;
        }else if(other.gameObject.transform.tag == "Cold")
        {
            isicy = true;
        }
    }
}
