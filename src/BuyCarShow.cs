using UnityEngine;
using UnityEngine.UI;

public class BuyCarShow : MonoBehaviour
{
    public ThreeStateButton button;

    public Image normalImage;

    // Use this for initialization
    void Start()
    {
        normalImage.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The highlight image shows only when the button is not chosen.
        if (button.choosed)
        {
            normalImage.enabled = false;
        }
        else
        {
            normalImage.enabled = true;
        }
    }
}
