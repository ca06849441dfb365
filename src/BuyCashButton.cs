using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;

public class BuyCashButton : SDKComponent
{
    public string key;

    public int AddCoin;
    public Text addText;

    public int tempAddCoin;
    public Text tempAddCoinText;

    public float price;
    public Text priceText;

    public bool removeAd;

    void Start()
    {
    
    }
    public void ClickBuy()
    {
        // Hands this component and its key to the SDK manager's billing call.
        SDKManager.Instance().BillItem(this, key);
    }

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        // Formats the coin amounts as text with a group size of 3 and a comma separator.
        addText.text = Coins.ToSeparatedNumber(AddCoin.ToString(), 3, ",");
        tempAddCoinText.text = Coins.ToSeparatedNumber(tempAddCoin.ToString(), 3, ",");
        // The "f2" format always gives two decimals, so a price of 0.99 displays as "$0.99".
        priceText.text = "$" + price.ToString("f2");
    }
    public override void BuySucceeded()
    {
        // Credits AddCoin to the user data's money.
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        // For products flagged removeAd, the SDK manager is also asked to close interstitial ads.
        if(removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }
}
