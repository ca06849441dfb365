/*
 * Drives the game through scripted input lines and scene loads, then checks what the scenes,
 * player data and console output show afterwards. The constructor clears the static singletons and
 * resets the store and time scale before each test, so every test starts from the same state. Send
 * feeds lines to Program and returns all console text captured since the constructor ran.
 * Store.pays decides whether a real-money purchase goes through. This lets one test check that a
 * failed purchase changes nothing and then that a paid one does.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DataLib;
using ExtensityMethodLibrary;
using GameDataEditor;
using LevelSystem2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Each "wait 1.1" then "click" pair dismisses one opening tip. A click sent before the wait
	/// leaves the tip on screen, as the Tips test shows.
	/// </summary>
	static readonly string[] ReadTips = { "wait 1.1", "click", "wait 1.1", "click" };
	/// <summary>
	/// xUnit builds a new instance for each test, so this writer holds only the current test's
	/// output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	// A fresh run of the program: new player data, read from the data file again, and an unpaid store.
	public JobTests()
	{
		typeof(Main).GetField("sington", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(SDKManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		// Real-money purchases fail until a test sets this to true.
		Store.pays = false;
		// Tips and RemoveAd change the time scale, so it is set back here.
		Time.timeScale = 1;
		Console.SetOut(output);
	}

	static UserData User { get { return Main.Sington().GetUserData(); } }
	static Garage Garage { get { return Find<Garage>("Garage"); } }
	/// <summary>
	/// GameObject.Find returns null when no active object has the name, so GetComponent then
	/// throws. Use this only for objects the scene must contain.
	/// </summary>
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// A tween counts as shown when it sits at the local origin, that is, moved onto the screen.
	/// </summary>
	static bool Shown(string tween) { return Find<UITween>(tween).transform.localPosition.Equals(new Vector3()); }

	string Send(params string[] lines)
	{
		foreach (var line in lines) Program.Send(line);
		// The text is cumulative, so asserts on it can match output from earlier calls unless they
		// slice it.
		return output.ToString();
	}

	[Fact]
	public void GaragePagesFollowTheTruck()
	{
		Program.Load("Garage");
		Assert.Null(GameObject.Find("Left"));
		Assert.False(Shown("CarLock"));
		// The second OnRight still leaves the index at 1, and the Right button is gone there, so
		// page 1 is the last one.
		Send("Garage OnRight", "Garage OnRight");
		Assert.Equal(1, Garage.nowCar);
		Assert.Null(GameObject.Find("Right"));
		Assert.NotNull(GameObject.Find("Left"));
		Assert.True(Shown("CarLock"));
		Assert.Equal("1000", Garage.carNeedMoney.text);
		Assert.Equal("$1.99", Find<Text>("CarNeedRealMoneyText").text);
		Assert.Equal(new[] { "Paint3", "Paint4" }, Garage.paints.itemList.Select(i => i.data.Key));
		Send("Garage OnLeft");
		Assert.False(Shown("CarLock"));
		Assert.Equal(new[] { "Tyre1", "Tyre2" }, Garage.wheels.itemList.Select(i => i.data.Key));
	}

	[Fact]
	public void BuyingATruckWithCash()
	{
		Program.Load("Garage");
		// With zero money, saying yes to a 1000 truck brings up the cash warning. Saying yes to
		// that warning then opens the Shop 2.5 seconds later.
		Assert.Contains("Not enough cash!", Send("Garage OnRight", "Garage BuyCar", "Dialog OnYes"));
		Send("Dialog OnYes", "wait 2.5");
		Assert.Equal("Shop", Application.loadedLevelName);
		Program.Load("Garage");
		User.money = 1500;
		Send("Garage OnRight", "Garage BuyCar", "Dialog OnYes");
		Assert.True(Garage.GetNowCar().isunlcok);
		// 1500 minus the 1000 price leaves 500.
		Assert.Equal(500, User.money);
	}

	[Fact]
	public void BuyingATruckWithRealMoney()
	{
		Program.Load("Garage");
		Send("Garage OnRight", "Garage OnRealMoneyBuy");
		var car = Garage.GetNowCar();
		Assert.False(car.isunlcok);
		Store.pays = true;
		Send("Garage OnRealMoneyBuy");
		Assert.True(car.isunlcok);
		Assert.All(car.paint_list.Concat(car.wheel_list), i => Assert.True(i.isunlcok));
		// A paid truck unlocks its paints and wheels, but its second container stays locked.
		Assert.False(car.trashmaster_list[1].isunlcok);
		Assert.False(Shown("CarLock"));
		Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
	}

	[Fact]
	public void ApplyingAnUnlockedItem()
	{
		Program.Load("Garage");
		var car = Garage.GetNowCar();
		foreach (var item in car.paint_list.Concat(car.wheel_list).Concat(car.trashmaster_list)) item.isunlcok = true;
		// "#2" picks the second clone with that name, so each click selects the second item of its
		// list.
		Send("Paint(Clone)#2 OnClick", "Tyre(Clone)#2 OnClick", "Container(Clone)#2 OnClick");
		Assert.Equal("Paint2", car.nowpaint.Key);
		Assert.Equal("Tyre2", car.nowwheel.Key);
		Assert.Equal("Dustbin2", car.current_master.Key);
		Assert.True(Garage.paints.itemList[1].selectedFrame[0].enabled);
		Assert.False(Garage.paints.itemList[0].selectedFrame[0].enabled);
		Assert.Null(GameObject.Find("Dustbin1(Clone)"));
		var bin = GameObject.Find("Dustbin2(Clone)").transform;
		Assert.Equal(new Vector3(0, 52, 0), bin.position);
		// The container's capacity is shown as 13 out of 20, a fill of 0.65.
		Assert.Equal(13f / 20, Find<Image>("Capacity").fillAmount);
		// With Dustbin2 removed from the second truck's list, moving to that truck must not keep
		// showing the bin.
		Garage.cars[1].trashmaster_list.RemoveAt(1);
		Send("Garage OnRight");
		Assert.Null(GameObject.Find("Dustbin2(Clone)"));
	}

	[Fact]
	public void BuyingALockedItem()
	{
		Program.Load("Garage");
		User.money = 60;
		Send("Paint(Clone)#2 OnClick", "Dialog OnYes");
		Assert.Equal("Paint2", Garage.GetNowCar().nowpaint.Key);
		// Paint2 costs 50, so 60 leaves 10, which is too little for Tyre2 below.
		Assert.Equal(10, User.money);
		Assert.Contains("Not enough cash!", Send("Tyre(Clone)#2 OnClick", "Dialog OnYes"));
		Assert.False(Garage.GetNowCar().wheel_list[1].isunlcok);

		var text = Send("Container(Clone)#2 OnClick", "Dialog OnRealMoney");
		Assert.Contains("Dialog/Window/RealMoney: $0.99", text);
		// Only the text after the last click sound is checked, so the real-money dialog is known
		// to have no Yes button.
		Assert.DoesNotContain("Dialog/Window/Yes", text.Substring(text.LastIndexOf("Menu_Click01")));
		Assert.False(Garage.GetNowCar().trashmaster_list[1].isunlcok);
		Store.pays = true;
		Send("Dialog OnRealMoney");
		Assert.Null(GameObject.Find("Window"));
		Assert.Equal("Dustbin2", Garage.GetNowCar().current_master.Key);
		Assert.True(Garage.cars[1].trashmaster_list.Single(i => i.Key == "Dustbin2").isunlcok);
	}

	[Fact]
	public void PlayBackAndTabs()
	{
		Program.Load("Garage");
		Send("Garage WheelClick");
		Assert.True(Shown("WheelBanner"));
		// Choosing the wheel tab hides the paint and container banners.
		Assert.False(Shown("PaintBanner") || Shown("ContainerBanner"));
		Send("Garage OnRight", "Garage Play", "wait 2.5");
		Assert.Equal("Truck2", User.nowcar);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Program.Load("Garage");
		// Play saved "Truck2", so the Garage reopens on that truck.
		Assert.Equal(1, Garage.nowCar);
		Send("Garage OnBack", "wait 2.5");
		Assert.Equal("Cover", Application.loadedLevelName);
	}

	[Fact]
	public void DailyBonus()
	{
		Program.Load("Garage");
		Assert.Equal("TODAY", GameObject.Find("DailyBonus").transform.FindChild("Day1/Day").GetComponent<Text>().text);
		Assert.Equal(0, User.money);
		Send("wait 1.1");
		// The 100-coin bonus is paid 1.1 seconds after the panel appears. A second load on the
		// same day shows no panel.
		Assert.Equal(100, User.money);
		Program.Load("Garage");
		Assert.Null(GameObject.Find("DailyBonus"));
		User.bonusDate = DateTime.Today.AddDays(-1);
		Program.Load("Garage");
		// Dating the last bonus to yesterday moves TODAY to Day2 and blanks Day1's coin label.
		Assert.Equal("", GameObject.Find("Day1").transform.FindChild("Coins").GetComponent<Text>().text);
		Assert.Equal("TODAY", GameObject.Find("Day2").transform.FindChild("Day").GetComponent<Text>().text);
	}

	[Fact]
	public void Shop()
	{
		Program.Load("Garage");
		var text = Send("Garage GoShop", "wait 2.5");
		// Coin amounts are printed with thousands separators, as in the Coins test.
		Assert.Contains("Shop/Pack1/Coins: 10,000", text);
		Assert.Contains("Shop/Pack2/Price: $4.50", text);
		int before = User.money;
		Send("Pack1 ClickBuy");
		Assert.Equal(before, User.money);
		Store.pays = true;
		Send("Pack2 ClickBuy");
		// Pack2 is labelled $4.50 and adds 100000 coins once payment succeeds.
		Assert.Equal(before + 100000, User.money);
		Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
		Send("Shop Back", "wait 0.3");
		Assert.Equal("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void LevelIcons()
	{
		Program.Load("LevelSelect");
		var icon = Find<LevelIcon>("Icon1");
		// Level 1 shows two lit stars and one dark star. Its single digit uses only the first
		// number image.
		Assert.Equal(new[] { "light", "light", "dark" }, icon.stars.Select(s => s.sprite.name));
		Assert.Equal("1", icon.levelNumberText.images[0].sprite.name);
		Assert.False(icon.levelNumberText.images[1].enabled);
		icon.SetLock();
		icon.SetUnLock();
		Assert.All(icon.stars, s => Assert.True(s.enabled));
		// Clicking Icon3 plays the click sound but stays on LevelSelect. Icon2 loads Level2 and
		// sets nowlevel to 2.
		var text = Send("Icon3 OnClick", "wait 0.3");
		Assert.Contains("Menu_Click01", text);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Contains("Event: PlayLevel Level2", Send("Icon2 OnClick", "wait 0.3"));
		Assert.Equal(2, User.nowlevel);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void RemoveAdButton()
	{
		SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		Program.Load("LevelSelect");
		// Once interstitials are closed for good, the button is dimmed to red 0.5 and pressing it
		// does nothing.
		Assert.Equal(0.5f, Find<Image>("RemoveAd").color.r);
		Send("RemoveAd OnPointerUp", "wait 2.5");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		SDKManager.Instance().isAdmobInterstitialOpen = true;
		Time.timeScale = 0;
		Send("RemoveAd OnPointerUp", "wait 2.5");
		// Pressing the button while an interstitial is open restores the time scale before it goes
		// to the Shop.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void Tips()
	{
		Program.Load("Level1");
		// The level opens paused until both tips are dismissed.
		Assert.Equal(0, Time.timeScale);
		Send("click");
		Assert.NotNull(GameObject.Find("Tip"));
		Send("wait 1.1", "click");
		Assert.Null(GameObject.Find("Tip"));
		Assert.Equal(1, Time.timeScale);
		Send(ReadTips.Skip(2).ToArray());
		Assert.Null(GameObject.Find("Tip2(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Parking()
	{
		Program.Load("Level1");
		var park = Find<ParkArea>("ParkArea");
		Send(ReadTips);
		Send("Centre OnTriggerEnter Truck", "wait 1");
		Assert.True(park.bar);
		Send("Side1 OnTriggerEnter Truck");
		// Entering Side1 resets the timer to zero.
		Assert.Equal(0, park.time);
		Send("Side1 OnTriggerExit Truck", "wait 2.1");
		Assert.True(park.succeed);
		Assert.False(park.bar);
		Send("wait 1");
		Assert.True(park.succeed);
		// The timer stays at 2 and success holds while the truck remains in the Centre. Leaving
		// the Centre clears success.
		Assert.Equal(2, park.time);
		Send("Centre OnTriggerExit Truck");
		Assert.False(park.succeed);

		// With no trash on board, a 3-second stay neither starts the timer nor succeeds.
		park.trashmasterTarget.currentMissionInfo.trashmasterCurrentTrashWeightValue = 0;
		park.time = 0;
		Send("Centre OnTriggerEnter Truck", "wait 3");
		Assert.False(park.succeed);
		Assert.Equal(0, park.time);
	}

	[Fact]
	public void DustbinUnlockCallsBackWhenPaid()
	{
		var unlock = new GameObject("Unlock").AddComponent<DustbinUNlock>();
		GDEItemData paid = null;
		unlock.callBack = data => paid = data;
		unlock.itemData = new GDEItemData();
		unlock.Purchar("dustbin2");
		Assert.Null(paid);
		Store.pays = true;
		// The callback runs only for a paid purchase, and it receives the component's own item
		// data.
		unlock.Purchar("dustbin2");
		Assert.Same(unlock.itemData, paid);
	}

	[Fact]
	public void AdsAfterHalfASecondInListedLevels()
	{
		// After the tips are dismissed, the extra 0.6 seconds passes the half-second ad delay.
		var lines = ReadTips.Append("wait 0.6").ToArray();
		Program.Load("Level1");
		Assert.Contains("Ad: interstitial shown", Send(lines));
		Program.Load("Level4");
		// Index 1 is the output after the Level4 load, so the earlier Level1 ad is excluded.
		// Below, index 2 is the output after the second Level1 load.
		Assert.DoesNotContain("Ad:", Send(lines).Split("Scene Level4")[1]);
		SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		Program.Load("Level1");
		Assert.DoesNotContain("Ad:", Send(lines).Split("Scene Level1")[2]);
	}

	[Fact]
	public void CoinsAreGroupedInThrees()
	{
		// Groups are counted from the right, so "1234567" becomes 1,234,567 and a three-digit
		// string gets no separator.
		Assert.Equal("100", Coins.ToSeparatedNumber("100", 3, ","));
		Assert.Equal("1,000", Coins.ToSeparatedNumber("1000", 3, ","));
		Assert.Equal("1,234,567", Coins.ToSeparatedNumber("1234567", 3, ","));
	}

	[Fact]
	public void NotificationsSkipObserversThatAreGone()
	{
		Program.Load("Level1");
		var gone = Find<ParkArea>("ParkArea");
		var before = gone.trashmasterTarget;
		Program.Load("Level2");
		var truck = new GameObject("Other").AddComponent<TrashmasterBehaviourControl>();
		NotificationCenter.DefaultCenter.PostNotification(truck, "RecivedTrashmaster");
		// The ParkArea from the unloaded Level1 keeps its old target. Only the live scene's
		// ParkArea receives the new truck.
		Assert.Same(before, gone.trashmasterTarget);
		Assert.Same(truck, Find<ParkArea>("ParkArea").trashmasterTarget);
	}
}
