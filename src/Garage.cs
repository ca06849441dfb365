/*
 * Drives the vehicle selection screen. On start it reads every entry of the Car schema into cars,
 * spawns a hidden showroom model for each, loads each car's driving controller prefab, and spawns
 * one container model per trashmaster of the user's current car. nowCar indexes all of these
 * parallel lists, and FreashPage rebuilds the lock overlay, the paint, wheel and container lists,
 * the stat bars and the visible model whenever it changes. Item buttons post ChangeColor,
 * ChangeWheel and ChangeContainer, and the handlers here write that choice onto the current car's
 * data. Cars are bought with soft money through BuyCarYes, or with a store bill through
 * OnRealMoneyBuy and BuySucceeded.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
public class Garage : SDKComponent
{
	/// <summary>
	/// Index into cars, carShows and carControls, which Start fills in the same order; OnLeft and
	/// OnRight keep it within 0 to cars.Count-1.
	/// </summary>
	public int nowCar;
	public List<GDECarData> cars = new List<GDECarData>();
	public string containChildPath;
	public Transform busSpace;
	public Transform ccamera;
	public GameObject rightButton;
	public GameObject leftButton;
	public UnityEngine.UI.Text carNeedMoney;
	public List<GameObject> carShows=new List<GameObject>();
	public List<RCCCarControllerV2> carControls=new List<RCCCarControllerV2>();
	public ItemListCtrl paints;
	public ItemListCtrl wheels;
	public RectTransform wheelSelectTransform;
	public RectTransform paintSelectTransform;
	public RectTransform containerSelectTransform;
	public ItemListCtrl trashmasters;
	public float upOffset = 50f;
	public float hideUpOffset = 50f;
	public bool useSameTrashmasters=true;
	/// <summary>
	/// Container models spawned in Start from the starting car's trashmaster_list; HideAllContain
	/// and ToggleContainer index them by position, and trashmasterRigidbody is filled in step with
	/// this list.
	/// </summary>
	public List<TrashmasterCarAnimator> trashmasterTrasnform=new List<TrashmasterCarAnimator>();
	public List<Rigidbody> trashmasterRigidbody = new List<Rigidbody>();
	public RigidbodyConstraints[] trashmasterTargetConstraints;
	

	/// <summary>
	/// Tracks whether the CarLock tween is shown, so FreashPage calls ShowTween or HideTween only
	/// when the lock state actually changes.
	/// </summary>
	private bool isnowPageLock;
	void Start()
	{	
		List<string> allKey=Main.Sington ().GetKeysBySchema ("Car");
		for (int i = 0; i < allKey.Count; i++) {
			GDECarData data;
			GDEDataManager.DataDictionary.TryGetCustom(allKey[i], out data);
			cars.Add(data);
		}
		
		for (int i= 0; i < cars.Count; i++) 
		{
			// Each car key names two prefabs: a display model under ShowBus, instantiated and
			// hidden here, and a driving prefab under Bus, which is only loaded to read its
			// RCCCarControllerV2 stats for FreshSlot.
			GameObject go=(GameObject)Instantiate(Resources.Load("ShowBus/"+cars[i].Key));
			carControls.Add(((GameObject)Resources.Load("Bus/"+cars[i].Key)).GetComponent<RCCCarControllerV2>());
			go.SetActive(false);
			carShows.Add(go);
			// If no key matches the saved car, nowCar keeps its earlier value, which is 0 unless
			// set in the inspector.
			if(cars[i].Key==Main.Sington().GetUserData().nowcar)
			{
				nowCar=i;
			}
		}

		// Containers are spawned once, from the list of the car selected at start; switching cars
		// later reuses these same objects by index.
		for (int i= 0; i < cars[nowCar].trashmaster_list.Count; i++) 
		{
			GameObject go=(GameObject)Instantiate(Resources.Load("ShowBus/"+cars[nowCar].trashmaster_list[i].Key));
			trashmasterTrasnform.Add(go.GetComponent<TrashmasterCarAnimator>());
			trashmasterRigidbody.Add(go.GetComponent<Rigidbody>());
		}

		// FreashPage must run after the lists above are filled, since it indexes carShows and
		// carControls by nowCar.
		FreashPage();
		ContainerClick();
		if(DailyBonusCtrl.IsGot())
		{
			dailyObject.SetActive(false);
		}else{
			dailyObject.SetActive(true);
		}
		// These are the notification names ItemBuyButton.ChangeData posts; the posting button
		// arrives as note.sender.
		NotificationCenter.DefaultCenter.AddObserver(this,"ChangeColor");
		NotificationCenter.DefaultCenter.AddObserver(this,"ChangeWheel");
		NotificationCenter.DefaultCenter.AddObserver(this,"ChangeContainer");
	}

	public void Play()
	{
		// Stores the chosen car's key, so the next Start selects this car again.
		Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
		ChangeScene.StartChange ("LevelSelect",2f);
	}
	private void ChangeColor(NotificationCenter.Notification note)
	{
		// The sender is cast to ItemBuyButton, so only buttons may post this notification. Its
		// data becomes the car's paint, and FreashPartyBusSurface is posted so the model is
		// repainted.
		GetNowCar().nowpaint=((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashPartyBusSurface");
		MasterAudio.PlaySound("Paint");
		paints.FreshSelect(GetNowCar().nowpaint.Key);
	}

	private void ChangeWheel(NotificationCenter.Notification note)
	{
		GetNowCar().nowwheel=((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashPartyBusSurface");
		MasterAudio.PlaySound("WheelUpdate");
		wheels.FreshSelect(GetNowCar().nowwheel.Key);
	}
	public void ChangeContainer(NotificationCenter.Notification note)
	{
		GetNowCar().current_master=((ItemBuyButton)note.sender).data;
		FreshContainer();
		MasterAudio.PlaySound("ContainerUpdate");
		// With shared containers, choosing a container for the current car unlocks every entry
		// with the same key in every car's list. For example, choosing a container on car 0 also
		// marks it unlocked on car 2 if car 2 lists that key.
		if(useSameTrashmasters)
		{
			for(int i=0;i<cars.Count;i++)
			{
				for(int j=0;j<cars[i].trashmaster_list.Count;j++)
				{
					if(cars[i].trashmaster_list[j].Key==GetNowCar().current_master.Key)
					{
						cars[i].trashmaster_list[j].isunlcok=true;
					}
				}
			}
		}
		
		trashmasters.FreshSelect(GetNowCar().current_master.Key);
		// FreshSlot is rerun because the capacity bar reads current_master's maxfullCapacity.
		FreshSlot();
	}

	public GDECarData GetNowCar()
	{
		return cars [nowCar];
	}

	public void OnBack()
	{
		ChangeScene.StartChange ("Cover",2f);
	}

	private void FreashPage()
	{
		// Arrow buttons are hidden at either end of the list, so OnLeft and OnRight are not
		// offered past the first or last car.
		if(nowCar==0)
		{
			leftButton.SetActive(false);
		}else
		{
			leftButton.SetActive(true);
		}

		if(nowCar==cars.Count-1)
		{
			rightButton.SetActive(false);
		}
		else
		{
			rightButton.SetActive(true);
		}

		for(int i=0;i<carShows.Count;i++)
		{
			carShows[i].SetActive(false);
		}
		carShows[nowCar].SetActive(true);

		if (cars[nowCar].isunlcok)
		{
			if(isnowPageLock==true)
			{
				UITween.HideTween("CarLock");
				isnowPageLock=false;
			}
		}else
		{
			if(!isnowPageLock)
			{
				UITween.ShowTween("CarLock");
				isnowPageLock=true;
			}
		}

		paints.CreatList(cars[nowCar].paint_list);
		paints.FreshSelect(cars[nowCar].nowpaint.Key);

		wheels.CreatList(cars[nowCar].wheel_list);
		wheels.FreshSelect(cars[nowCar].nowwheel.Key);

		trashmasters.CreatList(cars[nowCar].trashmaster_list);
		// A locked car shows no selected container and an empty capacity bar; an unlocked one
		// highlights its current container and shows that container's capacity.
		if(cars[nowCar].isunlcok)
		{
			trashmasters.FreshSelect(cars[nowCar].current_master.Key);
			maxFullCapacityImageSlot.Init(maxFullCapacity,cars[nowCar].current_master.maxfullCapacity);
			maxFullCapacityImageSlot.gameObject.SetActive(true);
		}else
		{
			trashmasters.FreshSelect("");
			maxFullCapacityImageSlot.Init(maxFullCapacity,0f);
		}

		FreshSlot();
		carNeedMoney.text = "" + cars[nowCar].money;
		// Looks up the real-money price label by scene object name on each refresh; this throws if
		// no object called CarNeedRealMoneyText exists.
		GameObject.Find("CarNeedRealMoneyText").GetComponent<UnityEngine.UI.Text>().text = "$" + GetNowCar().realmoney;
		FreshContainer();
	}


	private void FreshSlot()
	{
		// Each bar compares a stat against its configured maximum: top speed and steering angle
		// come from the car's driving prefab, and capacity comes from the selected container.
		speedImageSlot.Init(maxSpeed,carControls[nowCar].maxspeed);
		handleImageSlot.Init(maxHandling,carControls[nowCar].steerAngle);
		if(cars[nowCar].isunlcok)
		{
			maxFullCapacityImageSlot.Init(maxFullCapacity,cars[nowCar].current_master.maxfullCapacity);
		}else{
			maxFullCapacityImageSlot.Init(maxFullCapacity,0);
		}
	}

	private void FreshContainer()
	{
		HideAllContain();
		// Locked cars show no container; all containers were already hidden just above.
		if(!GetNowCar().isunlcok)
		{
			return;
		}
		if(GetNowCar().current_master!=null)
		{
			string key=GetNowCar().current_master.Key;
			// The container index comes from the last character of its key, minus one: a key
			// ending in 3 shows trashmasterTrasnform[2]. The key must end in a digit from 1 up to
			// the number of spawned containers.
			ToggleContainer(int.Parse(key.Substring(key.Length-1))-1,true);
		}else
		{
			// With no container chosen, opens the container banner instead so the player can pick
			// one.
			ContainerClick();
		}
	}
	[ContextMenu("ShowInstallContainerTip")]
	public void ShowInstallContainerTip()
	{
		UITween.ShowTween("InstanceContainer");
	}
	public void HideAllContain()
	{
		for (int i = 0; i < trashmasterTrasnform.Count; i++) {
			ToggleContainer(i,false);
		}
	}

	public void ToggleContainer(int index,bool showFlag)
	{
		if(showFlag)
		{
			// Places the container above the child found at containChildPath on the visible model,
			// offset by upOffset, with identity rotation and the constraints from GetConstraints.
			var containChild=carShows[nowCar].transform.FindChild(containChildPath);
			trashmasterTrasnform[index].transform.position=containChild.position+Vector3.up*upOffset;
			trashmasterTrasnform[index].AdjustClampFrameLocalPosition(nowCar);
			trashmasterRigidbody[index].constraints=GetConstraints();
			trashmasterTrasnform[index].transform.rotation=Quaternion.identity;
			trashmasterTrasnform[index].gameObject.SetActive(true);	
		}else
		{
			// Hidden containers are fully frozen, lifted by hideUpOffset and deactivated.
			trashmasterRigidbody[index].constraints=RigidbodyConstraints.FreezeAll;
			trashmasterTrasnform[index].transform.position+= Vector3.up * hideUpOffset;
			trashmasterTrasnform[index].gameObject.SetActive(false);
		}
			
	}

	public RigidbodyConstraints GetConstraints()
	{
		// Combines all configured constraint flags with bitwise OR; an empty array yields None.
		RigidbodyConstraints constraints=RigidbodyConstraints.None;
		for (int i = 0; i < trashmasterTargetConstraints.Length; i++) {
			constraints|=trashmasterTargetConstraints[i];
		}
		return constraints;
	}

	public void OnRealMoneyBuy()
	{
		SDKManager.Instance().BillItem(this,GetNowCar().payKey);
	}

	/// <summary>
	/// Real-money purchase of the car: unlocks it together with all its paints and wheels, leaves
	/// containers as they are, then refreshes the page.
	/// </summary>
	public override void BuySucceeded()
	{
		GetNowCar().isunlcok=true;
		for (int i = 0; i < GetNowCar().paint_list.Count; i++) {
			GetNowCar().paint_list[i].isunlcok=true;
		}
		for (int i = 0; i < GetNowCar().wheel_list.Count; i++) {
			GetNowCar().wheel_list[i].isunlcok=true;
		}
		SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		FreashPage();
		MasterAudio.PlaySound("Buy");
	}

	public void BuyCar()
	{
		// Passes the name of BuyCarYes as the confirmation action for the prompt.
		InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna buy this Truck ?","BuyCarYes");
	}

	void BuyCarYes()
	{
		// Soft-currency purchase: deducts the price only when the balance covers it; otherwise it
		// prompts to visit the shop through GoShop.
		if(Main.Sington().GetUserData().money>=cars[nowCar].money)
		{
			Main.Sington().GetUserData().money-=cars[nowCar].money;
			cars[nowCar].isunlcok=true;
			FreashPage();
			MasterAudio.PlaySound("Buy");
		}else
		{
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you want to buy some?","GoShop");
		}
	}

	void GoShop()
	{
		ChangeScene.StartChange("Shop",2f);
	}

	public void OnLeft()
	{
		// Clamped at 0; OnRight likewise steps back when it reaches cars.Count.
		nowCar--;
		if(nowCar<0)
		{
			nowCar=0;
		}
		FreashPage();
		InfoWindowsCtrl.Clear();
	}

	public void OnRight()
	{
		nowCar++;
		if(nowCar==cars.Count)
		{
			nowCar--;
		}
		FreashPage();
		InfoWindowsCtrl.Clear();
	}




	/// <summary>
	/// Each of the three banner handlers shows one of the paint, wheel and container banners and
	/// hides the other two.
	/// </summary>
	public void PaintClick()
	{
		UITween.ShowTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.HideTween("ContainerBanner");
	}

	public void WheelClick()
	{
		UITween.HideTween("PaintBanner");
		UITween.ShowTween("WheelBanner");
		UITween.HideTween("ContainerBanner");
	}

	public void ContainerClick()
	{
		UITween.HideTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.ShowTween("ContainerBanner");
	}
	void Update()
	{
		
	}
    public GameObject dailyObject;
    public float maxSpeed;
    public ImageSlot speedImageSlot;
    public float maxHandling;
    public ImageSlot handleImageSlot;
    public float maxFullCapacity;
    public ImageSlot maxFullCapacityImageSlot;
}
