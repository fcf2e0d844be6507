using UnityEngine;

/// <summary>
/// Holds references to the end-of-level score objects. There is no behaviour yet.
/// </summary>
public class EndLevelAnim : MonoBehaviour
{
    public GameObject time;
    public GameObject correctquiz;
    public GameObject errors;
    public GameObject finalpoint;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {        
    }

}
