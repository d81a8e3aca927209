/*
 * Builds the whole main scene in code, wiring each script's inspector fields to freshly made
 * objects, and then drives it as a player would. Build makes the player and its camera, the
 * managers, and the generators for map tiles, coins, knives, obstacles and pickups. It then makes
 * one GUI screen per menu, each placed far out along x with its own orthographic camera. Tap
 * clicks a named button only where some camera really shows it, Swipe plays a drag across two
 * frames, and Texts reads back every active text. Build must run first, since the others search
 * the objects it made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of the main game scene: no scene file exists, so this builds in code what the
/// scene would hold, with the inspector values that the scripts' fields ask for, and turns a
/// player's taps and swipes into input. The tests build their scenes with it too.
/// </summary>
public static class Scene
{
	const float Ground = 5.4f;
	static int screens;

	public static void Build(string productServerUrl)
	{
		// The screen counter is static, so it is reset here and every Build places its screens
		// again from x 1000.
		screens = 0;

		GameObject player = Make("Melon", null, 0, Ground, 0);
		player.AddComponent<Renderer>();
		PlayerController control = player.AddComponent<PlayerController>();
		control.playerTransform = player.transform;
		// Left disabled, so the player neither runs nor counts knife hits until something enables
		// the controller.
		control.enabled = false;
		GameObject pointToFollow = Make("PointToFollow", player.transform);
		pointToFollow.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// With its parent turned 180° about y, this local offset puts the camera 15 units ahead of
		// the player along z and 6 up, facing back toward it and tilted down by the 15° set below.
		GameObject mainCamera = Make("Main Camera", pointToFollow.transform, 0, 6, -15);
		mainCamera.tag = "MainCamera";
		mainCamera.transform.localRotation = Quaternion.Euler(15, 0, 0);
		mainCamera.AddComponent<Camera>().farClipPlane = 250;

		GameObject managers = Make("GameManager");
		managers.AddComponent<TimeX>();
		managers.AddComponent<DebugX>();
		managers.AddComponent<AudioSource>().clip = Clip("Coin");
		SoundManager sound = managers.AddComponent<SoundManager>();
		sound.fruitSmash = Clip("Fruit smash");
		sound.JumpSound = Clip("Jump");
		sound.CannotEscapeFate = Clip("Cannot escape fate");
		sound.tauntSounds = new[] { new TauntSounds { Knife = Clip("Knife taunt"), Melon = Clip("Melon answer") } };
		managers.AddComponent<CrossPlatformLeaderBoard>().HighScoreID = "HighScore";
		managers.AddComponent<FacebookHandleNew>();
		managers.AddComponent<IOSInApp>().RealURL = productServerUrl;
		GameResetDelegate game = managers.AddComponent<GameResetDelegate>();
		game.PointToFollow = pointToFollow.transform;
		game.plrCntrl = control;
		GameObject music = Make("BackgroundMusic");
		music.AddComponent<AudioSource>().clip = Clip("Background music");
		music.AddComponent<BackGroundSoundController>();
		GameObject status = Make("PowerStatus");
		// The text sits on the same object that CurrentPowerStatus deactivates, so hiding the
		// status hides its text too.
		status.AddComponent<CurrentPowerStatus>().statusText = status.AddComponent<TextMesh>();

		InfiniteMapManager maps = Make("InfiniteMapManager").AddComponent<InfiniteMapManager>();
		maps.playerTransform = player.transform;
		maps.MapLength = 50;
		// Two tiles of 50 units each; MapDecentralized goes onto each object that Host.Asset
		// returned.
		maps.MapPrefabs = new[] { Host.Asset(Make("MapTile_A")), Host.Asset(Make("MapTile_B")) };
		Array.ForEach(maps.MapPrefabs, tile => tile.AddComponent<MapDecentralized>());

		CoinsCreationManager coins = Make("CoinsCreationManager").AddComponent<CoinsCreationManager>();
		coins.playerTransform = player.transform;
		// Runs start spawning 10 s in, when the player is about 200 units along.
		coins.LastCreation = new Vector3(0, Ground, 250);
		coins.CoinsPrefab = new[] { CoinGroup("CoinRow_5", 5, 3, player.transform), CoinGroup("CoinRow_3", 3, 5, player.transform) };

		KnifeGenerator knives = Make("KnifeGenerator").AddComponent<KnifeGenerator>();
		knives.playerTransform = player.transform;
		// Knives, and the obstacles below, take the same starting point as the coins.
		knives.LastCreation = new Vector3(0, Ground, 250);
		knives.KnifePrefab = new[] { Knife("Knife_A"), Knife("Knife_B") };

		ObstacleGenerator obstacles = Make("ObstacleGenerator").AddComponent<ObstacleGenerator>();
		obstacles.playerTransform = player.transform;
		obstacles.LastObstacleCreation = new Vector3(0, Ground, 250);
		// The loop fills the array that ObstacleGenerator already holds, so that array's length
		// sets how many obstacles are made; each is parked at z -1000.
		for (int i = 0; i < obstacles.AllObstaclePrefabs.Length; i++)
		{
			GameObject obstacle = Make("Obstacle_" + (i + 1), null, 0, Ground, -1000);
			var blocks = new GameObject[3];
			for (int b = 0; b < blocks.Length; b++)
			{
				// (b - 1) * 5 gives x = -5, 0 and 5, one block per lane.
				blocks[b] = Make("Block", obstacle.transform, (b - 1) * 5, 0, 0);
				blocks[b].AddComponent<Renderer>();
			}
			obstacles.AllObstaclePrefabs[i] = obstacle.AddComponent<ObstacleDecenteralized>();
			obstacles.AllObstaclePrefabs[i].ToHide = blocks;
		}

		PowerManager powers = Make("PowerManager").AddComponent<PowerManager>();
		powers.playerTransform = player.transform;
		powers.knifeGenerator = knives;
		powers.obsGenerator = obstacles;
		powers.MapMaterial = new[] { new Material(), new Material() };
		powers.TransparentMapMat = new Material();
		powers.SkyBoxMaterial = new Material();
		powers.playerMaterial = new Material();
		powers.obstacleKnifeOnlyMat = new Material();
		// Each pickup stores, as a string exactly as given, the name of the PowerManager method it
		// stands for.
		powers.Power_BulletTime = Pickup("BulletTimePickup", "ActivatePower_BulletTime", powers, player.transform);
		powers.Power_MegaJump = Pickup("MegaJumpPickup", "Activate_HulkPower", powers, player.transform);
		powers.Power_BlackHole = Pickup("BlackHolePickup", "ActivatePower_UltimateMagnet", powers, player.transform);

		Camera guiCamera;
		GameObject mainMenu = MakeScreen("MainMenu", out guiCamera);
		MainMenuController menu = mainMenu.AddComponent<MainMenuController>();
		menu.guiCamera = guiCamera;
		// Buttons run down from y 6 in steps of 2.5 to -6.5, all inside the camera's view of y -10
		// to 10.
		string[] menuButtons = { "StartGame", "LeaderBoard", "Shop", "Settings", "PlayStore", "Mission" };
		for (int i = 0; i < menuButtons.Length; i++)
			Button(menuButtons[i], mainMenu.transform, 0, 6 - 2.5f * i);

		GameObject inGame = MakeScreen("InGameMenu", out guiCamera);
		InGameMenuController inGameMenu = inGame.AddComponent<InGameMenuController>();
		inGameMenu.guiCamera = guiCamera;
		Button("PauseBtn", inGame.transform, 3.5f, 8.5f);
		game.ScoreText = new[] { Label("ScoreText", inGame.transform, -4, 8.5f, "0") };
		game.GemsText = new[] { Label("GemsText", inGame.transform, -4, 7, "0") };
		menu.InGameMenu = inGame;

		GameObject pause = MakeScreen("PauseScreen", out guiCamera);
		// Hidden until paused; GameObject.Find skips inactive objects, so Tap cannot reach
		// ResumeGame, Home or Sound while this screen is off.
		pause.SetActive(false);
		PauseScreenController pauseScreen = pause.AddComponent<PauseScreenController>();
		pauseScreen.guiCamera = guiCamera;
		pauseScreen.inGameMenuCntrl = inGameMenu;
		pauseScreen.quoteLabel = Make("Quote", pause.transform, 0, -5).AddComponent<UILabel>();
		pauseScreen.soundText = Label("SoundText", pause.transform, 3.5f, 0, "On");
		Button("ResumeGame", pause.transform, 0, 5);
		Button("Home", pause.transform, 0, 2.5f);
		Button("Sound", pause.transform, -1, 0);
		// The countdown text has no parent and starts inactive.
		pauseScreen.CounterText = Make("Counter").AddComponent<TextMesh>();
		pauseScreen.CounterText.gameObject.SetActive(false);
		inGameMenu.pauseItem = pause;

		GameObject gameOver = MakeScreen("GameOverScreen", out guiCamera);
		GameOverGroup.GameOverScreen gameOverScreen = gameOver.AddComponent<GameOverGroup.GameOverScreen>();
		gameOverScreen.guiCamera = guiCamera;
		// Null when no Quotes resource exists or it is not a TextAsset.
		gameOverScreen.quotesTextAsset = Resources.Load("Quotes") as TextAsset;
		gameOverScreen.quoteLabel = Make("Quote", gameOver.transform, 0, -6).AddComponent<UILabel>();
		gameOverScreen.scoreText = Label("FinalScore", gameOver.transform, 0, 8, "0");
		gameOverScreen.gemsText = Label("FinalGems", gameOver.transform, 0, 6.5f, "0");
		Button("GoHome", gameOver.transform, 0, 3);
		Button("FacebookInviteFriends", gameOver.transform, 0, 0.5f);
		Button("FacebookFeed", gameOver.transform, 0, -2);
		game.GameOverScreen = gameOver;

		GameObject shopScreen = MakeScreen("ShopScreen", out guiCamera);
		ShopScreen shop = shopScreen.AddComponent<ShopScreen>();
		shop.guiCamera = guiCamera;
		shop.MainMenu = mainMenu;
		shop.totalCoinsText = Label("TotalGems", shopScreen.transform, 0, 8.5f, "0");
		shop.PlayMoreMsg = Label("PlayMore", shopScreen.transform, 0, -14, "Play more to collect gems!").transform;
		Button("GoHome", shopScreen.transform, 0, -8);
		shop.PowerUpgradeView = Make("PowerUpgradeView", shopScreen.transform);
		string[] powerNames = { "BulletTime", "UltimateMagnet", "MegaJump" };
		// Rows fill the shop's array in powerNames' order, each 3 units lower (y 5, 2 and -1),
		// with the buy button at x -3, the multiplier at 1 and the cost at 4.
		for (int i = 0; i < powerNames.Length; i++)
			shop._mutiplierText_CostText_ButtonObject[i] = new MutiplierText_CostText_ButtonObject
			{
				ButtonObject = Button("Buy_" + powerNames[i], shop.PowerUpgradeView.transform, -3, 5 - 3 * i),
				MutiplierText = Label(powerNames[i] + "Multiplier", shop.PowerUpgradeView.transform, 1, 5 - 3 * i, "1x"),
				CostText = Label(powerNames[i] + "Cost", shop.PowerUpgradeView.transform, 4, 5 - 3 * i, "3000"),
			};
		Button("GetCoins", shop.PowerUpgradeView.transform, 0, -4);
		shop.GetCoinsView = Make("GetCoinsView", shopScreen.transform);
		GetCoinsView coinsView = shop.GetCoinsView.AddComponent<GetCoinsView>();
		coinsView.ScrollParent = Make("Scroll", shop.GetCoinsView.transform).transform;
		coinsView.item1Ref = Make("Item1", coinsView.ScrollParent, 0, 5).transform;
		coinsView.item2Ref = Make("Item2", coinsView.ScrollParent, 0, 2.5f).transform;
		coinsView.itemPrefab = Host.Asset(Make("ShopItem"));
		ItemPrefab item = coinsView.itemPrefab.AddComponent<ItemPrefab>();
		item.TitleTextMesh = Label("Title", item.transform, -2, 0, "");
		item.BuyBtn = Button("BuyBtn", item.transform, 3, 0);
		// The item prefab's buy button is given the coins view as its caller.
		item.BuyBtn.GetComponent<ButtonClickAnimation>().callerIfShopBtn = coinsView;
		Button("GoBack", shop.GetCoinsView.transform, 0, -6);
		menu.Shop = shopScreen;

		GameObject settingsScreen = MakeScreen("SettingsScreen", out guiCamera);
		SettingsScreen settings = settingsScreen.AddComponent<SettingsScreen>();
		settings.guiCamera = guiCamera;
		settings.mainUI = mainMenu;
		settings.Group = Make("Group", settingsScreen.transform).transform;
		settings.FullGroup = Make("FullGroup", settingsScreen.transform).transform;
		Button("GoHome", settings.Group, 0, 6);
		settings.loggedoutBtn = Button("FacebookLogOut", settings.Group, 0, 3.5f);
		Button("RateUs", settings.Group, 0, 1);
		Button("Credits", settings.Group, 0, -1.5f);
		Button("Sound", settings.Group, -1, -4);
		settings.soundText = Label("SoundText", settings.Group, 3.5f, -4, "On");
		Label("CreditsText", settings.FullGroup, 29.87851f, 3, "Credits");
		Button("Back", settings.FullGroup, 29.87851f, -6);

		GameObject leaderBoard = MakeScreen("LeaderBoardScreen", out guiCamera);
		LeaderBoardScreen board = leaderBoard.AddComponent<LeaderBoardScreen>();
		board.guiCamera = guiCamera;
		board.mainMenu = mainMenu;
		board.btnGroup = Make("Buttons", leaderBoard.transform).transform;
		Button("GoHome", board.btnGroup, -3, -8);
		Button("GameCenter", board.btnGroup, 3, -8);
		FacebookLeaderBoardScroll scroll = leaderBoard.AddComponent<FacebookLeaderBoardScroll>();
		scroll.leaderBoardScreen = board;
		scroll.scrollParent = Make("Scroll", leaderBoard.transform).transform;
		scroll.quantaPrefab = Make("Quanta", scroll.scrollParent).AddComponent<QuantaPrefab>();
		menu.LeaderBoardScreen = leaderBoard;
	}

	/// <summary>Taps the button of that name where its screen's camera shows it; false when no screen shows it.</summary>
	public static bool Tap(string name)
	{
		// GameObject.Find returns a single active object of that name, so a name used on several
		// screens, such as GoHome, reaches only the one Find returns, and the tap fails if that
		// one is not shown.
		GameObject button = GameObject.Find(name);
		if (button)
			foreach (Camera camera in Object.FindObjectsOfType(typeof(Camera)))
			{
				Vector3 point = camera.WorldToScreenPoint(button.transform.position);
				// The point must lie on screen, and a ray back from it, limited to 100 units and
				// to layer 13, must hit this very button's collider; a covered button or one
				// outside every camera fails. Example: a button at local (0, 6) before its
				// screen's camera, orthographic size 10, lands at half the screen width and 0.8 of
				// its height.
				if (point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height
					&& Physics.Raycast(camera.ScreenPointToRay(point), out RaycastHit hit, 100, 1 << 13) && hit.collider.gameObject == button)
				{
					Host.Tap(point);
					return true;
				}
			}
		Debug.Log("No button named " + name + " on screen");
		return false;
	}

	public static void Swipe(string direction)
	{
		// The drag starts mid-screen and ends 200 pixels away, past PlayerController's default
		// 50-pixel swipe length; up is +y in screen pixels.
		var from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Vector3 by = direction == "left" ? Vector3.left : direction == "right" ? Vector3.right
			: direction == "up" ? Vector3.up : throw new ArgumentException("swipe left, right or up");
		Host.Mouse(from, true);
		// Press and release need frames of their own: PlayerController looks at the release only
		// when no press came in the same frame.
		Host.Frame();
		Host.Mouse(from + by * 200, false);
		Host.Frame();
	}

	/// <summary>Every active text: the object's name and its text, one line each.</summary>
	public static List<string> Texts()
	{
		var texts = new List<string>();
		// FindObjectsOfType returns only active objects; text meshes are listed before labels, and
		// line breaks become spaces so each text stays on one line.
		foreach (TextMesh mesh in Object.FindObjectsOfType(typeof(TextMesh)))
			texts.Add(mesh.name + ": " + mesh.text.Replace("\n", " "));
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
			texts.Add(label.name + ": " + label.text.Replace("\n", " "));
		return texts;
	}

	/// <summary>The text of the active text object of that name, or null.</summary>
	public static string Text(string name) => Texts().Find(text => text.StartsWith(name + ": "))?.Substring(name.Length + 2);

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// With a null parent the local values are world values; rotation and scale are reset so
		// every made object starts upright at unit size.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// The clip carries only a name.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static TextMesh Label(string name, Transform parent, float x, float y, string text)
	{
		TextMesh mesh = Make(name, parent, x, y).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// Each screen stands apart with its own GUI camera, so a tap reaches only its own buttons.
	static GameObject MakeScreen(string name, out Camera guiCamera)
	{
		// Screens sit 100 units apart from x 1000, the first at 1000 and the seventh at 1600. Each
		// camera sees 10 units up and down and 10 times the aspect ratio sideways, so neighbouring
		// screens stay out of view while that half-width is under 100.
		GameObject screen = Make(name, null, 1000 + 100 * screens++);
		// The camera stands 10 units back from its screen's plane, well within its 100-unit far
		// clip.
		guiCamera = Make(name + "Camera", screen.transform, 0, 0, -10).AddComponent<Camera>();
		guiCamera.orthographic = true;
		guiCamera.orthographicSize = 10;
		guiCamera.farClipPlane = 100;
		return screen;
	}

	// Named as the screen's Action_ method without the prefix, on layer 13.
	static GameObject Button(string name, Transform parent, float x, float y)
	{
		GameObject button = Make(name, parent, x, y);
		// Layer 13 is the only layer Tap's raycast mask accepts, and the collider added below is
		// what that ray hits.
		button.layer = 13;
		button.transform.localScale = new Vector3(4, 1.5f, 0.2f);
		button.AddComponent<Renderer>().sharedMaterial = new Material();
		button.AddComponent<Collider>();
		ButtonClickAnimation click = button.AddComponent<ButtonClickAnimation>();
		click.NormalColor = new Color(1, 1, 1);
		click.ClickedColor = new Color(0.6f, 0.6f, 0.6f);
		return button;
	}

	static GameObject CoinGroup(string name, int count, float gap, Transform player)
	{
		// The group is parked at z -1000, and its coins are laid along z from its origin, gap
		// apart: CoinRow_5 puts five coins at z 0, 3, 6, 9 and 12, CoinRow_3 puts three at 0, 5
		// and 10.
		GameObject group = Host.Asset(Make(name, null, 0, Ground, -1000));
		var coins = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			coins[i] = Make("Coin", group.transform, 0, 0, i * gap);
			coins[i].AddComponent<Renderer>();
			coins[i].AddComponent<EachCoins>().playerTransform = player;
		}
		group.AddComponent<CoinsDecentralized>().allCoins = coins;
		return group;
	}

	static GameObject Knife(string name)
	{
		GameObject knife = Host.Asset(Make(name, null, 0, Ground, -1000));
		// Thin in x and y and 2 units long along z, the direction the player runs.
		knife.transform.localScale = new Vector3(0.3f, 0.3f, 2);
		knife.AddComponent<Renderer>();
		knife.AddComponent<KnifeDecenteralized>();
		return knife;
	}

	static Transform Pickup(string name, string method, PowerManager powers, Transform player)
	{
		// Unlike coin groups and knives, pickups are not passed through Host.Asset; the transform
		// of a plain scene object is returned.
		GameObject pickup = Make(name, null, 0, Ground, -1000);
		pickup.AddComponent<Renderer>();
		PowerDecentralized power = pickup.AddComponent<PowerDecentralized>();
		power.playerTransform = player;
		power.MethodToCall = method;
		power.powerManager = powers;
		return pickup.transform;
	}
}
