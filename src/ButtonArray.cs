/*
 * At start, spreads the buttons in equal-width slots along the bottom fifth of the screen, with
 * positions measured from the screen centre.
 */
using UnityEngine;

public class ButtonArray : MonoBehaviour
{

    public GameObject[] buttonArray;
    public float width; //x-direction
    public float height; //y-direction

    // Use this for initialization
    void Start()
    {
        height = Screen.height / 5;
        // Integer division, so an empty array throws here; for example, 800 pixels and 4 buttons
        // give a width of 200 and centres at -300, -100, 100 and 300.
        width = Screen.width / (buttonArray.Length);

        for (int i = 0; i < buttonArray.Length; i++)
            buttonArray[i].transform.localPosition = new Vector3(-Screen.width / 2 + width / 2f + i * width, -Screen.height / 2 + height / 2f, 0);
    }

}
