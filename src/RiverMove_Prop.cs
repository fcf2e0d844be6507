/*
 * Scrolls the renderer's main texture offset from its starting value by speedX and speedY per
 * second on each physics step; at the default 0.1 the texture shifts a tenth of its size each
 * second.
 */
using UnityEngine;

public class RiverMove_Prop : MonoBehaviour
{
    public float speedX = 0.1f;
    public float speedY = 0.1f;
    private float curX;
    private float curY;


    // Start is called before the first frame update
    void Start()
    {
        curX = GetComponent<Renderer>().material.mainTextureOffset.x;
        curY = GetComponent<Renderer>().material.mainTextureOffset.y;
    }

    private void FixedUpdate()
    {
        curX = curX + (Time.deltaTime * speedX);
        curY = curY + (Time.deltaTime * speedY);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(curX, curY));
    }

}
