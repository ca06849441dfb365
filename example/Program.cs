// The start: plays the Unity player's part. It builds the scenes as Unity would load them, runs frames,
// and turns typed lines into clicks.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using LevelSystem2;
using UnityEngine;
using UnityEngine.UI;

// Loads the scene named by the first argument, or Garage if none is given, then sends each input
// line as a command until input ends.
Program.Load(args.Length > 0 ? args[0] : "Garage");
string line;
while ((line = Console.ReadLine()) != null)
{
	Program.Send(line);
}

public partial class Program
{
	/// <summary>
	/// Game seconds per frame: each command runs one frame, and wait runs its seconds in such
	/// frames.
	/// </summary>
	const float Step = 0.1f;

	public static void Load(string scene)
	{
		// Set before the load because LoadLevel only records the name; the first Frame then
		// destroys every object and calls Build for the new scene.
		Engine.buildScene = Build;
		Application.LoadLevel(scene);
		// The first frame builds the scene, and its objects get Awake and Start only in the
		// second.
		Engine.Frame(Step);
		Engine.Frame(Step);
	}

	// "<object>[#n] <method> [argument]", "wait <seconds>" or "click"; then a frame, and what it shows.
	public static void Send(string line)
	{
		// Empty entries are dropped, so doubled spaces don't matter; a blank line returns before
		// any frame runs or anything is printed.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait")
		{
			// For "wait 1" the float steps pass 0.9 and then go just over 1, so nine frames run
			// here and the frame at the end makes ten, one second.
			for (float t = Step; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += Step) Engine.Frame(Step);
		}
		else if (words[0] == "click") Engine.clicked = true;
		else
		{
			// Only active objects can be named. The method then runs on each component that
			// declares it, with Arg turning the third word into its parameter; if no component has
			// it, or no method word is given, the object is reported instead.
			var go = Find(words[0]);
			if (go == null) Console.WriteLine("No active object " + words[0]);
			else if (words.Length < 2 || go.components.ToList().Count(c => Engine.Call(c, words[1], type => Arg(type, words.ElementAtOrDefault(2)))) == 0)
				Console.WriteLine(words[0] + " has no method " + words.ElementAtOrDefault(1));
		}
		// One frame after every command lets new objects wake and start and due timers fire before
		// anything is printed.
		Engine.Frame(Step);
		Console.WriteLine("cash: " + Main.Sington().GetUserData().money);
		// Prints, in creation order, each enabled non-empty Text on an active object that no tween
		// hides, as its path and its text on one line.
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && Shown(o.transform)))
			foreach (var t in o.components.OfType<Text>().Where(t => t.enabled && t.text != ""))
				Console.WriteLine(Path(o.transform) + ": " + t.text.Replace("\n", " "));
	}

	// Texts inside a tween at its hidden position are off screen.
	static bool Shown(Transform t)
	{
		// True only when this transform and every ancestor either has no UITween or has it at its
		// show position; tweens start hidden, so their texts stay out of the output until
		// ShowTween moves them.
		var tween = t.GetComponent<UITween>();
		return (tween == null || tween.transform.localPosition.Equals(tween.showPosition)) && (t.parent == null || Shown(t.parent));
	}

	static GameObject Find(string word)
	{
		var parts = word.Split('#');
		// "Paint#2" takes the second active object named Paint, counting from 1; "Paint" takes the
		// first, and "Paint#0" gives null.
		int n = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
		return Engine.objects.Where(o => o.name == parts[0] && o.activeInHierarchy).ElementAtOrDefault(n);
	}

	// A number goes as a number, an object's name as its component of the parameter's type.
	static object Arg(Type type, string word)
	{
		if (word == null) return null;
		// A component parameter takes that component of the named active object, or null if there
		// is no such object.
		if (typeof(Component).IsAssignableFrom(type)) return Find(word)?.GetComponent(type);
		// Anything else is parsed into the parameter's type with a dot for decimals, so "1.5"
		// becomes 1.5f for a float.
		return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
	}

	static void Build(string scene)
	{
		// Engine calls this at the end of a frame, after the old scene's objects are destroyed;
		// every Level followed by digits gets the same layout.
		Console.WriteLine("Scene " + scene);
		if (scene == "Garage") BuildGarage();
		else if (scene == "Shop") BuildShop();
		else if (scene == "LevelSelect") BuildLevelSelect();
		else if (scene == "Loading") Add<Loading>("Loading");
		else if (Regex.IsMatch(scene, @"^Level\d+$")) BuildLevel();
		else Console.WriteLine("No builder for " + scene + ": it loads empty");
	}

	static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static UITween Tween(string name, Transform parent)
	{
		var tween = Add<UITween>(name, parent);
		// UITween's Awake moves it here, so it starts hidden; its show position stays at zero.
		tween.hidePosition = Vector3.up * 1000;
		return tween;
	}

	static ImageSlot Slot(string name, Transform parent)
	{
		var slot = Add<ImageSlot>(name, parent);
		// ImageSlot.Init sets the fill of an Image on its own object, so each slot gets one.
		slot.gameObject.AddComponent<Image>();
		return slot;
	}

	static ItemListCtrl List(string banner, string tileName, ItemBuyButton.ItemType type, Transform parent)
	{
		// The list's object is a tween, hidden until shown, and its own transform serves as plane;
		// the cast holds because every object here gets a RectTransform.
		var list = Tween(banner, parent).gameObject.AddComponent<ItemListCtrl>();
		list.plane = (RectTransform)list.transform;
		var tile = Add<ItemBuyButton>(tileName, list.transform);
		tile.type = type;
		tile.paintColor = Add<Image>("Color", tile.transform);
		tile.button = Add<Image>("Button", tile.transform);
		tile.carlock = Add<Image>("Lock", tile.transform);
		tile.needmoney = Label("Price", tile.carlock.transform);
		tile.capacityValue = Label("Capacity", tile.transform);
		tile.selectedFrame = new[] { Add<Image>("Selected", tile.transform) };
		tile.unSelectFrame = new[] { Add<Image>("Frame", tile.transform) };
		list.copyobj = tile.gameObject;
		return list;
	}

	static void BuildGarage()
	{
		var g = Add<Garage>("Garage");
		g.containChildPath = "Mount";
		g.trashmasterTargetConstraints = new[] { RigidbodyConstraints.FreezeRotation };
		g.maxSpeed = 200;
		g.maxHandling = 40;
		g.maxFullCapacity = 20;
		g.leftButton = Make("Left", g.transform);
		g.rightButton = Make("Right", g.transform);
		var carLock = Tween("CarLock", g.transform).transform;
		g.carNeedMoney = Label("CarNeedMoney", carLock);
		Label("CarNeedRealMoneyText", carLock);
		g.paints = List("PaintBanner", "Paint", ItemBuyButton.ItemType.paint, g.transform);
		g.wheels = List("WheelBanner", "Tyre", ItemBuyButton.ItemType.wheel, g.transform);
		g.trashmasters = List("ContainerBanner", "Container", ItemBuyButton.ItemType.container, g.transform);
		Tween("InstanceContainer", g.transform);
		g.speedImageSlot = Slot("Speed", g.transform);
		g.handleImageSlot = Slot("Handling", g.transform);
		g.maxFullCapacityImageSlot = Slot("Capacity", g.transform);

		// InfoWindowsCtrl stores itself in a static field in Awake. The window starts inactive,
		// which also keeps Yes and No out of reach of commands until it opens.
		var dialog = Add<InfoWindowsCtrl>("Dialog");
		dialog.window = Make("Window", dialog.transform);
		dialog.infoText = Label("Info", dialog.window.transform);
		dialog.yesButton = Label("Yes", dialog.window.transform, "Yes").gameObject;
		dialog.cashText = Label("Cash", dialog.window.transform);
		dialog.realMoneyText = Label("RealMoney", dialog.window.transform);
		Label("No", dialog.window.transform, "No");
		dialog.window.SetActive(false);

		g.dailyObject = Make("DailyBonus");
		g.dailyObject.AddComponent<DailyBonusCtrl>();
		// Day i holds 100 × i coins, so Day3 holds 300, and its Got image starts off.
		for (int i = 1; i <= 7; i++)
		{
			var day = Add<DayItem>("Day" + i, g.dailyObject.transform);
			day.gameObject.AddComponent<Animator>();
			day.coins = 100 * i;
			day.day = Label("Day", day.transform, "DAY " + i);
			day.money = Label("Coins", day.transform);
			day.image = Add<Image>("Frame", day.transform);
			day.hasImage = Add<Image>("Got", day.transform);
			day.hasImage.enabled = false;
		}
		// Because this object is inactive, DailyBonusCtrl and the days get no Awake or Start until
		// it is turned on.
		g.dailyObject.SetActive(false);

		// Two cars, each a show model with a Mount child 2 up, a controller with top speed 150 or
		// 200 and steer angle 30 or 20, and a dustbin with two clamp positions.
		for (int i = 1; i <= 2; i++)
		{
			var show = Make("Truck" + i);
			Make("Mount", show.transform).transform.localPosition = Vector3.up * 2;
			// Resources.Add takes each of these out of the scene, so none of them runs; only their
			// clones do.
			Resources.Add("ShowBus/Truck" + i, show);
			var bus = Add<RCCCarControllerV2>("Truck" + i);
			bus.maxspeed = 100 + 50 * i;
			bus.steerAngle = 40 - 10 * i;
			Resources.Add("Bus/Truck" + i, bus.gameObject);
			var bin = Add<TrashmasterCarAnimator>("Dustbin" + i);
			bin.gameObject.AddComponent<Rigidbody>();
			bin.clampFrame = Make("Clamp", bin.transform).transform;
			bin.clampFramePositions = new[] { Vector3.up, Vector3.up * 2 };
			Resources.Add("ShowBus/Dustbin" + i, bin.gameObject);
		}
	}

	// The scene as saved after its ContextMenu commands ran in the editor.
	static void BuildShop()
	{
		var shop = Add<Shop>("Shop");
		for (int i = 1; i <= 2; i++)
		{
			var pack = Add<BuyCashButton>("Pack" + i, shop.transform);
			pack.addText = Label("Coins", pack.transform);
			pack.tempAddCoinText = Label("Bonus", pack.transform);
			pack.priceText = Label("Price", pack.transform);
			pack.removeAd = i == 2;
		}
		// The four lists match by index: pack 1 is coins1 at 0.99 for 10000 coins and no bonus,
		// pack 2 is coins2 at 4.5 for 100000 coins plus 20000.
		shop.itemsPurchaseKey.AddRange(new[] { "coins1", "coins2" });
		shop.itemsPurchasePrice.AddRange(new[] { 0.99f, 4.5f });
		shop.itemsAddCoinCount.AddRange(new[] { 10000, 100000 });
		shop.itemsTempAddCoinCount.AddRange(new[] { 0, 20000 });
		shop.GetCashButtons();
		shop.FillInfos();
	}

	static void BuildLevelSelect()
	{
		// Ten sprites named 0 to 9, so ImageNumberFont turns each character c into digits[c -
		// '0'].
		var digits = Enumerable.Range(0, 10).Select(i => new Sprite { name = "" + i }).ToArray();
		for (int i = 1; i <= 3; i++)
		{
			var icon = Add<LevelIcon>("Icon" + i);
			icon.level = i;
			// Level 1 gets two stars, level 2 one and level 3 none; levels 1 and 2 are unlocked
			// and level 3 stays locked.
			icon.starCount = 3 - i;
			icon.levelText = Label("Text", icon.transform);
			icon.levelNumberText = Add<ImageNumberFont>("Number", icon.transform);
			icon.levelNumberText.digits = digits;
			icon.levelNumberText.images = new[] { Add<Image>("Digit1", icon.levelNumberText.transform), Add<Image>("Digit2", icon.levelNumberText.transform) };
			icon.lockimage = Add<Image>("Lock", icon.transform);
			icon.star = Add<Image>("Stars", icon.transform);
			icon.stars = Enumerable.Range(1, 3).Select(s => Add<Image>("Star" + s, icon.star.transform)).ToArray();
			icon.lightStar = new Sprite { name = "light" };
			icon.darkStar = new Sprite { name = "dark" };
			if (i < 3) icon.SetUnLock();
			else icon.SetLock();
		}
		Add<Image>("RemoveAd").gameObject.AddComponent<RemoveAdButton>();
	}

	static void BuildLevel()
	{
		var park = Add<ParkArea>("ParkArea");
		park.Sides = Enumerable.Range(1, 4).Select(i => Add<ParkTriger>("Side" + i, park.transform)).ToArray();
		park.center = Add<ParkTriger>("Centre", park.transform);
		// Its Start posts RecivedTrashmaster; every Awake of a frame runs before any Start, so
		// observers added in Awake receive it.
		var truck = Add<TrashmasterBehaviourControl>("Truck");
		truck.gameObject.AddComponent<Rigidbody>();
		truck.gameObject.AddComponent<Collider>();
		truck.currentMissionInfo.trashmasterCurrentTrashWeightValue = 5;
		var tip = Add<Tip>("Tip");
		// nextTip names Tip2, which is kept only as a prefab, so only a clone of it can appear.
		tip.nextTip = "Tip2";
		Label("Text", tip.transform, "Drive into the parking zone and stop");
		var tip2 = Add<Tip>("Tip2");
		Label("Text", tip2.transform, "Stand still until the bar is full");
		Resources.Add("Tip2", tip2.gameObject);
		var info = Add<ParkInfo>("ParkInfo");
		info.gameObject.AddComponent<Image>();
		Label("Text", info.transform, "Parking");
		Resources.Add("ParkInfo", info.gameObject);
		Add<LoadAD>("LoadAD").loadAdSceneNames = new[] { "Level1", "Level2", "Level3" };
	}
}
