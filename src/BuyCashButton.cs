/*
 * Starts a store purchase for key when clicked, and on success adds AddCoin to the user's money
 * and, if removeAd is set, switches off interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent
{

    public string key;
    public int AddCoin;
    public bool removeAd = false;
    public Text addText;
    public float price;
    public Text priceText;
    public Image icon;
    public Image hotImage;
    // Use this for initialization
    void Start()
    {

    }

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override  void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }

    /// <summary>
    /// Run from the component's context menu in the Unity editor to fill the labels; price prints
    /// with two decimals, so 0.99 shows as "$0.99".
    /// </summary>
    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        addText.text = AddCoin.ToString();
        priceText.text = "$" + price.ToString("f2");
    }
}
