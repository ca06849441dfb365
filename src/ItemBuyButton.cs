/*
 * Handles one purchasable paint, wheel or container entry in a list built by ItemListCtrl.
 * LoadData stores the item data and draws the locked or unlocked look. OnClick either applies an
 * unlocked item by posting the notification for its type, or opens a buy prompt. The prompt
 * confirms through BuyYes with soft money; container prompts also offer Purchar, which bills a
 * real-money key through SDKManager and ends in BuySucceeded.
 */
using UnityEngine;
using GameDataEditor;
public class ItemBuyButton : SDKComponent
{
	public enum ItemType
	{
		wheel,
		paint,
		container
	}
	public UnityEngine.UI.Image paintColor;
	public UnityEngine.UI.Image button;
	public UnityEngine.UI.Image carlock;
	public UnityEngine.UI.Text needmoney;
	public UnityEngine.UI.Text capacityValue;
	public GDEItemData data;
	public ItemType type;
	public string capacityHead="T";

	public UnityEngine.UI.Image[] selectedFrame;
	public UnityEngine.UI.Image[] unSelectFrame;


	void Start()
	{
		
	}

	/// <summary>
	/// A selected item enables its selectedFrame images and disables unSelectFrame; a deselected
	/// item gets the reverse.
	/// </summary>
	public void ToggleSelectFlag(bool isSelected)
	{
		for (int i = 0; i < selectedFrame.Length; i++) {
			selectedFrame[i].enabled=isSelected;
		}


		for (int i = 0; i < unSelectFrame.Length; i++) {
			unSelectFrame[i].enabled=!isSelected;
		}

	}

	public void LoadData(GDEItemData ndata)
	{
		data=ndata;
		if(data.isunlcok)
		{
			SetUnLock();
		}else
		{
			SetLock();
		}

	}

	public void OnClick()
	{
		MasterAudio.PlaySound("Menu_Click01");
		InfoWindowsCtrl.Clear();
		if(data.isunlcok)
		{
			ChangeData();
		}else
		{
			if(type==ItemType.paint)
			{
				InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna buy this PAINT?","BuyYes");
			}
			if(type==ItemType.wheel)
			{
				InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna buy this TYRE?","BuyYes");
			}
			if(type==ItemType.container)
			{
				// Only containers get the extended prompt, which names Purchar as a second action
				// and shows both the soft and real-money price.
				InfoWindowsCtrl.AddInfo(this.gameObject,"Do you want to unlock this DUSTBIN?","BuyYes",false,"Purchar",true,data.money,data.realMoney);
			}

		}
	}

	public void Purchar()
	{
		SDKManager.Instance().BillItem(this,data.purcharkey);
	}

	public override void BuySucceeded()
	{
		data.isunlcok=true;
		SetUnLock();
		ChangeData();
		SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		InfoWindowsCtrl.Clear();
	}

	private void ChangeData()
	{
		// Each type posts the notification name Garage subscribes to, and the Garage handler reads
		// this button's data.
		if(type==ItemType.paint)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeColor");
		}
		if(type==ItemType.wheel)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeWheel");
		}
		if(type==ItemType.container)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeContainer");
		}
	}	

	void BuyYes()
	{
		// Deducts data.money only if the balance covers it, then unlocks and applies the item at
		// once; otherwise it offers the shop.
		if(Main.Sington().GetUserData().money>=data.money)
		{
			Main.Sington().GetUserData().money-=data.money;
			data.isunlcok=true;
			SetUnLock();
			ChangeData();
			MasterAudio.PlaySound("Buy");
		}else
		{
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you wanna buy some?","GoShop");
		}
	}

	void GoShop()
	{
		ChangeScene.StartChange("Shop",2f);
	}

	void SetLock()
	{
		// Locked paint swatches show the paint colour at half brightness with full opacity; wheels
		// and containers show their icon at native size.
		Color c=data.paintcolor*0.5f;
		if(type==ItemType.paint)
		{
			c.a=1f;
			paintColor.color=c;
		}
		if(type==ItemType.wheel||type==ItemType.container)
		{
			c=Color.white*0.5f;
			c.a=1f;
			paintColor.sprite=Resources.Load<Sprite>("Icon/"+data.icon);
			paintColor.SetNativeSize();
		}
		// The button is dimmed to half grey and the lock and price are shown. The unselected
		// frames are disabled, so a locked item shows no frame.
		c=Color.white*0.5f;
		c.a=1f;
		button.color=c;
		carlock.gameObject.SetActive(true);
		needmoney.text=""+data.money;
		for (int i = 0; i < unSelectFrame.Length; i++) {
			unSelectFrame[i].enabled=false;
		}
		FreshCapacity();
	}

	private void FreshCapacity()
	{
		if(type==ItemType.container)
		{
			// Container capacity is shown rounded to a whole number and followed by capacityHead;
			// with the default head, 12.6 gives 13T.
			capacityValue.text=data.fullCapacity.ToString("f0")+capacityHead;
		}else if(capacityValue!=null)
		{
			capacityValue.text="";
		}
	}

	private void SetUnLock()
	{
		// Paint swatches take the paint colour; wheels and containers switch to their icon with a
		// plain white tint.
		paintColor.color=data.paintcolor;
		if(type==ItemType.wheel||type==ItemType.container)
		{
			paintColor.sprite=Resources.Load<Sprite>("Icon/"+data.icon);
			paintColor.SetNativeSize();
			paintColor.color=Color.white;
		}
		button.color=Color.white;
		carlock.gameObject.SetActive(false);
		for (int i = 0; i < unSelectFrame.Length; i++) {
			unSelectFrame[i].enabled=true;
		}
		FreshCapacity();
	}


}
