// The host's part: what the game's Unity scene file would hold. It makes the objects, components and
// prefabs with the names that the code uses and sets the public fields that the inspector would set.
// Art is blank; only SplashScreen and the managers start active.
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Makes a named object under the parent's transform when a parent is given, or at the root
	/// otherwise, and sets its active flag; passing false is how the screens, top bar, toast and
	/// hidden play-screen parts start out hidden.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the added component rather than the new object, so callers that need the object read
	/// .gameObject from the result.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// The label gets a child object of its own; its text is empty unless one is given.
	/// </summary>
	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Child<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button is a sprite plus a UIButton. Its child named Label is made only when text is not
	/// null, so an empty string, as the category and level prefabs pass, still gives the child
	/// label that their list managers fill through GetComponentInChildren&lt;UILabel&gt;.
	/// </summary>
	static GameObject Button(GameObject parent, string name, string text = null)
	{
		GameObject button = Child(parent, name);
		button.AddComponent<UISprite>();
		button.AddComponent<UIButton>();
		if (text != null)
			Label(button, "Label", text);
		return button;
	}

	/// <summary>
	/// Components are added in the order given, to the object that Engine.MakePrefab returns and
	/// after that call; the callers then hang their child labels and sprites on that same returned
	/// object.
	/// </summary>
	static GameObject Prefab(string name, params System.Type[] components)
	{
		GameObject prefab = Engine.MakePrefab(new GameObject(name));
		foreach (System.Type type in components)
			prefab.AddComponent(type);
		return prefab;
	}

	/// <summary>
	/// Every screen and dialog below comes from here, so each starts inactive with a sprite.
	/// </summary>
	static GameObject NewScreen(GameObject camera, string name)
	{
		GameObject screen = Child(camera, name, false);
		screen.AddComponent<UISprite>();
		return screen;
	}

	/// <summary>
	/// A screen with a list: "Scrollview" with its UIScrollBar, holding the "Grid".
	/// </summary>
	static GameObject NewListScreen(GameObject camera, string name)
	{
		GameObject screen = NewScreen(camera, name);
		// These names must match the paths the list managers pass to GameObject.Find, such as /UI
		// Root/Camera/ChooseCategoryScreen/Scrollview/Grid, or those lookups return null.
		GameObject scrollview = Child(screen, "Scrollview");
		scrollview.AddComponent<UIScrollBar>();
		// A maxPerLine of 1 puts one button on each line, so the list is a single column.
		Child<UIGrid>(scrollview, "Grid").maxPerLine = 1;
		return screen;
	}

	static void CloseWithTopBarManager(GameObject dialog)
	{
		// The dialog's close button becomes the BackButton field of a MyTopBarManager on the
		// dialog itself, the same field the top bar's back button fills.
		dialog.AddComponent<MyTopBarManager>().BackButton = Button(dialog, "CloseButton");
	}

	static void OnClick(GameObject button, System.Action action)
	{
		// This assigns onClick rather than adding to it, so the button keeps this one handler, and
		// the clicked object is dropped. Player.Tap calls this onClick only while the button's
		// UIButton is enabled.
		UIEventListener.Get(button).onClick = go => action();
	}

	public static void Build()
	{
		// The objects are built inside the callback handed to Engine.Load, not here; Program calls
		// this once, before its first wait.
		Engine.Load(BuildObjects);
	}

	static void BuildObjects()
	{
		GameObject gameManager = Child(null, "GameManager");
		gameManager.AddComponent<MyGameManager>();
		// The screens loader is read back, not added, so it has to be on GameManager once
		// MyGameManager is added; all the cross-references at the end write through it.
		MyScreensLoader loader = gameManager.GetComponent<MyScreensLoader>();
		MyQuestionManager questionManager = gameManager.AddComponent<MyQuestionManager>();

		MySoundManager sound = Child<MySoundManager>(null, "SoundManager");
		// GetFields yields the public fields, and each gets a new AudioClip made from its name, so
		// every public field of MySoundManager must accept an AudioClip or SetValue throws.
		foreach (System.Reflection.FieldInfo field in typeof(MySoundManager).GetFields())
			field.SetValue(sound, new AudioClip(field.Name));

		GameObject searchManager = Child(null, "SearchManager");
		searchManager.AddComponent<MySearchAlgorithm>();

		// The managers sit at the root under fixed names. Shown code finds GameManager and
		// SoundManager by name with GameObject.Find, so renaming a root object breaks those
		// lookups.
		MyAdNetworkSelectManager adNetworkSelect = Child<MyAdNetworkSelectManager>(null, "AdNetworkSelectManager");
		MyFlurryManager flurry = Child<MyFlurryManager>(null, "FlurryManager");
		MyVungleManager vungle = Child<MyVungleManager>(null, "VungleManager");
		MyAdColonyManager adColony = Child<MyAdColonyManager>(null, "AdColonyManager");
		MyTapjoyManager tapjoy = Child<MyTapjoyManager>(null, "TapjoyManager");
		MyVideoAdManager video = Child<MyVideoAdManager>(null, "VideoAdManager");
		MyFacebookManager facebook = Child<MyFacebookManager>(null, "FacebookManager");

		// Player.Show walks the tree from UI Root, and the list managers' lookup paths start with
		// /UI Root/Camera.
		GameObject camera = Child(Child(null, "UI Root"), "Camera");

		// Top bar and toast
		GameObject topBar = Child(camera, "TopBar", false);
		MyTopBarManager topBarManager = topBar.AddComponent<MyTopBarManager>();
		topBarManager.BackButton = Button(topBar, "BackButton");
		topBarManager.CoinShopButton = Button(topBar, "CoinShopButton");
		// This one coin label is shared: the play manager, the four end dialogs and the Tapjoy,
		// video and Facebook managers all receive it below.
		UILabel coinLabel = Label(topBar, "CoinLabel");
		GameObject toast = Child(camera, "ToastMessage", false);
		Label(toast, "Label");

		// Screens
		GameObject splash = NewScreen(camera, "SplashScreen");
		splash.SetActive(true);

		GameObject start = NewScreen(camera, "StartScreen");
		MyStartScreenManager startManager = start.AddComponent<MyStartScreenManager>();
		startManager.ContinueButton = Button(start, "ContinueButton");
		startManager.StartButton = Button(start, "StartButton");
		startManager.CoinShopButton = Button(start, "CoinShopButton");
		startManager.SoundOnButton = Button(start, "SoundOnButton");
		startManager.SoundOffButton = Button(start, "SoundOffButton");
		startManager.SelectLanguageButton = Button(start, "SelectLanguageButton");
		startManager.MoreGamesButton = Button(start, "MoreGamesButton");
		// The four language titles are sprites, but the manager's fields hold objects, hence
		// .gameObject.
		startManager.TitleEnglish = Child<UISprite>(start, "TitleEnglish").gameObject;
		startManager.TitleSpanish = Child<UISprite>(start, "TitleSpanish").gameObject;
		startManager.TitleKorean = Child<UISprite>(start, "TitleKorean").gameObject;
		startManager.TitlePortuguese = Child<UISprite>(start, "TitlePortuguese").gameObject;

		GameObject chooseCategory = NewListScreen(camera, "ChooseCategoryScreen");
		// The button is made at the root with an empty label and then handed to Engine.MakePrefab;
		// the category manager copies it with NGUITools.AddChild, renames each copy and sets its
		// label.
		chooseCategory.AddComponent<MyChooseCategoryScreenManager>().CategoryButton_Prefab = Engine.MakePrefab(Button(null, "CategoryButton", ""));

		GameObject chooseStage = NewListScreen(camera, "ChooseStageScreen");
		GameObject stageButton = Prefab("StageButton", typeof(UIButton));
		Label(stageButton, "StageLabel");
		Child<UISlider>(stageButton, "ProgressBar");
		// The manager goes on the prefab's root, because the stage list calls GetComponent on each
		// copy itself and not on its children.
		stageButton.AddComponent<MyStageButtonManager>().progressBarText = Label(stageButton, "ProgressBarText");
		chooseStage.AddComponent<MyChooseStageScreenManager>().StageButton_Prefab = stageButton;

		GameObject chooseLevel = NewListScreen(camera, "ChooseLevelScreen");
		chooseLevel.AddComponent<MyChooseLevelScreenManager>().LevelButton_Prefab = Engine.MakePrefab(Button(null, "LevelButton", ""));

		GameObject play = NewScreen(camera, "PlayScreen");
		play.AddComponent<MySwipeInputManager>();
		MyPlayScreenManager playManager = play.AddComponent<MyPlayScreenManager>();
		playManager.QuestionManager = questionManager;
		playManager.SearchManager = searchManager;
		playManager.CoinLabel = coinLabel;
		GameObject playTop = Child(play, "PlayScreenTop");
		playManager.CategoryLabel = Label(playTop, "CategoryLabel");
		playManager.LevelLabel = Label(playTop, "LevelLabel");
		playManager.CountLabel = Label(playTop, "CountLabel");
		playManager.MinStepsLabel = Label(playTop, "MinStepsLabel");
		// Grid_Container is the parent of both the tile Grid and Block_Container.
		playManager.Grid_Container = Child<UISprite>(play, "Grid_Container").gameObject;
		playManager.Grid = Child<UIGrid>(playManager.Grid_Container, "Grid").gameObject;
		playManager.Block_Container = Child(playManager.Grid_Container, "Block_Container");
		playManager.Tile_Normal = Prefab("Tile_Normal", typeof(UISprite));
		playManager.Tile_Blocked = Prefab("Tile_Blocked", typeof(UISprite));
		Child<UISprite>(playManager.Tile_Blocked, "Blocked");
		playManager.Tile_Arrive = Prefab("Tile_Arrive", typeof(UISprite));
		Child<UISprite>(playManager.Tile_Arrive, "Target");
		playManager.Block = Prefab("Block", typeof(UISprite));
		// The Arrived setter writes ArrivedSprite.enabled, so a block without this child sprite
		// would throw as soon as it is marked arrived.
		playManager.Block.AddComponent<MyBlockManager>().ArrivedSprite = Child<UISprite>(playManager.Block, "Arrived");
		playManager.PlayScreenBottom = Child(play, "PlayScreenBottom");
		playManager.RestartButton = Button(playManager.PlayScreenBottom, "RestartButton");
		playManager.HintButton = Button(playManager.PlayScreenBottom, "HintButton");
		playManager.PlayScreenInstruction = Child(play, "PlayScreenInstruction", false);
		playManager.InstructionLabel = Label(playManager.PlayScreenInstruction, "InstructionLabel");
		playManager.waitImage = Child(play, "WaitImage", false);

		GameObject inAppAd = NewListScreen(camera, "InAppAdScreen");
		MyInAppAdManager inAppAdManager = inAppAd.AddComponent<MyInAppAdManager>();
		inAppAdManager.BackButton = Button(inAppAd, "BackButton");
		inAppAdManager.lbl_verifyInternet = Label(inAppAd, "lbl_verifyInternet", "Verify your internet connection").gameObject;
		inAppAdManager.lbl_loading = Label(inAppAd, "lbl_loading", "Loading").gameObject;
		// Each ad row is a prefab with UIButton and MyInAppAdButtonManager, plus Order, Name and
		// Description labels and an Icon texture.
		GameObject adRow = Prefab("LblAdOrder", typeof(UIButton), typeof(MyInAppAdButtonManager));
		Label(adRow, "Order");
		Label(adRow, "Name");
		Label(adRow, "Description");
		Child<UITexture>(adRow, "Icon");
		inAppAdManager.LblAdOrder_Prefab = adRow;

		// Dialogs
		GameObject coinShop = NewScreen(camera, "CoinShopDialogBox");
		// These buttons call the manager methods directly through OnClick, bound to the instances
		// made above.
		OnClick(Button(coinShop, "VideoButton"), video.ShowVideo);
		// The share button is kept because its UIButton is handed to the Facebook manager at the
		// end.
		GameObject shareButton = Button(coinShop, "FacebookAppShareButton");
		OnClick(shareButton, facebook.FacebookAppShareForCoins);
		OnClick(Button(coinShop, "FacebookScreenshotButton"), facebook.FacebookAppShareScreenshot);
		OnClick(Button(coinShop, "TapjoyOfferWallButton"), tapjoy.TapjoyOfferWall_OnClick);
		CloseWithTopBarManager(coinShop);

		GameObject dailyFreeCoin = NewScreen(camera, "DailyFreeCoinDialogBox");
		CloseWithTopBarManager(dailyFreeCoin);

		GameObject hint = NewScreen(camera, "HintDialogBox");
		MyHintDialogBoxManager hintManager = hint.AddComponent<MyHintDialogBoxManager>();
		hintManager.UILabelTitle = Label(hint, "Title");
		hintManager.UILabelMessage = Label(hint, "Message");
		hintManager.SolveHintIcon = Child<UISprite>(hint, "SolveHintIcon");
		hintManager.ShowLetterHintIcon = Child<UISprite>(hint, "ShowLetterHintIcon");
		hintManager.RemoveLetterHintIcon = Child<UISprite>(hint, "RemoveLetterHintIcon");
		hintManager.OkButton = Button(hint, "OkButton");
		hintManager.CancelButton = Button(hint, "CancelButton");

		GameObject message = NewScreen(camera, "MessageDialogBox");
		// OkButton is set only after AddComponent, while the manager's Awake reads it to register
		// the click, so this order works only if Awake has not run yet; the screen is still
		// inactive at this point.
		MyMessageDialogBoxManager messageManager = message.AddComponent<MyMessageDialogBoxManager>();
		messageManager.UILabelMessage = Label(message, "Message");
		messageManager.OkButton = Button(message, "OkButton");

		// Only the end-of-level dialog gets the three star sprites; the other three take just the
		// fields EndDialog sets.
		MyEndLevelDialogBoxManager endLevelManager = EndDialog<MyEndLevelDialogBoxManager>(camera, "EndLevelDialogBox", coinLabel, questionManager);
		endLevelManager.Star1 = Child<UISprite>(endLevelManager.gameObject, "Star1").gameObject;
		endLevelManager.Star2 = Child<UISprite>(endLevelManager.gameObject, "Star2").gameObject;
		endLevelManager.Star3 = Child<UISprite>(endLevelManager.gameObject, "Star3").gameObject;
		GameObject endLevel = endLevelManager.gameObject;
		GameObject endStage = EndDialog<MyEndStageDialogBoxManager>(camera, "EndStageDialogBox", coinLabel, questionManager).gameObject;
		GameObject endCategory = EndDialog<MyEndCategoryDialogBoxManager>(camera, "EndCategoryDialogBox", coinLabel, questionManager).gameObject;
		GameObject endGame = EndDialog<MyEndGameDialogBoxManager>(camera, "EndGameDialogBox", coinLabel, questionManager).gameObject;

		GameObject language = NewListScreen(camera, "SelectLanguageDialogBox");
		MySelectLanguageDialogBoxManager languageManager = language.AddComponent<MySelectLanguageDialogBoxManager>();
		languageManager.CloseButton = Button(language, "CloseButton");
		// Each language button's label is its language's own name.
		languageManager.EnglishButton_Prefab = Engine.MakePrefab(Button(null, "EnglishButton", "English"));
		languageManager.SpanishButton_Prefab = Engine.MakePrefab(Button(null, "SpanishButton", "Español"));
		languageManager.KoreanButton_Prefab = Engine.MakePrefab(Button(null, "KoreanButton", "한국어"));
		languageManager.PortugueseButton_Prefab = Engine.MakePrefab(Button(null, "PortugueseButton", "Português"));

		GameObject exit = NewScreen(camera, "ExitDialogBox");
		MyExitDialogBox exitManager = exit.AddComponent<MyExitDialogBox>();
		exitManager.ExitButton = Button(exit, "ExitButton");
		exitManager.BackButton = Button(exit, "BackButton");

		GameObject help = NewScreen(camera, "HelpDialogBox");
		help.AddComponent<MyHelpDialogBoxManager>().CloseButton = Button(help, "CloseButton");

		// Cross references, as the inspector sets them
		loader.SplashScreen = splash;
		loader.StartScreen = start;
		loader.ChooseCategoryScreen = chooseCategory;
		loader.ChooseStageScreen = chooseStage;
		loader.ChooseLevelScreen = chooseLevel;
		loader.PlayScreen = play;
		loader.InAppAdScreen = inAppAd;
		loader.CoinShopDialogBox = coinShop;
		loader.DailyFreeCoinDialogBox = dailyFreeCoin;
		// The chained assignment gives the loader and the play manager the same dialog object.
		loader.HintDialogBox = playManager.HintDialogBox = hint;
		loader.MessageDialogBox = playManager.MessageDialogBox = message;
		loader.EndLevelDialogBox = playManager.EndLevelDialogBox = endLevel;
		loader.EndStageDialogBox = playManager.EndStageDialogBox = endStage;
		loader.EndCategoryDialogBox = playManager.EndCategoryDialogBox = endCategory;
		loader.EndGameDialogBox = playManager.EndGameDialogBox = endGame;
		loader.SelectLanguageDialogBox = language;
		loader.ExitDialogBox = exit;
		loader.HelpDialogBox = help;
		loader.ToastMessage = toast;
		loader.TopBar = topBar;
		loader.AdNetworkSelectManager = adNetworkSelect;

		adNetworkSelect.FlurryManager = flurry;
		adNetworkSelect.TapjoyManager = tapjoy;
		// Flurry and Tapjoy receive the select manager's object, while the loader receives its
		// component.
		flurry.AdNetworkSelectManager = adNetworkSelect.gameObject;
		flurry.VideoAdManager = video;
		vungle.VideoAdManager = video;
		adColony.VideoAdManager = video;
		tapjoy.AdNetworkSelectManager = adNetworkSelect.gameObject;
		tapjoy.VideoAdManager = video;
		tapjoy.TopBarCoinLabel = video.TopBarCoinLabel = facebook.TopBarCoinLabel = coinLabel;
		video.VungleManager = vungle;
		video.FlurryManager = flurry;
		video.AdColonyManager = adColony;
		video.TapjoyManager = tapjoy;
		// Facebook receives the share button's UIButton component, not its object.
		facebook.FacebookAppShareButton = shareButton.GetComponent<UIButton>();
	}

	/// <summary>
	/// The end-of-level, stage, category and game dialogs: the fields that their managers have, set by
	/// name as the inspector sets them (Next, the question manager, the coin label and the coin that
	/// flies to the top bar's coin label).
	/// </summary>
	static T EndDialog<T>(GameObject camera, string name, UILabel coinLabel, MyQuestionManager questionManager) where T : MonoBehaviour
	{
		GameObject dialog = NewScreen(camera, name);
		T manager = dialog.AddComponent<T>();
		// Each value is built inside a lambda that Set calls only when the manager has a public
		// field of that name, so a dialog gets, for example, a NextButton child only if its
		// manager declares NextButton.
		Set(manager, "NextButton", () => Button(dialog, "NextButton"));
		Set(manager, "QuestionManager", () => questionManager);
		Set(manager, "LabelCoin", () => Label(dialog, "LabelCoin"));
		// The flying coin and its start marker are created hidden.
		Set(manager, "Coin", () => Child(dialog, "Coin", false));
		Set(manager, "Coin_InitialPosition", () => Child(dialog, "Coin_InitialPosition", false));
		Set(manager, "TopBarCoin", () => coinLabel.gameObject);
		Set(manager, "LabelTopBarCoin", () => coinLabel);
		return manager;
	}

	static void Set(object target, string fieldName, System.Func<object> value)
	{
		// GetField given only a name finds public fields whose name matches exactly, case
		// included. When none matches, nothing is set and the value is never built; a value of the
		// wrong type makes SetValue throw.
		System.Reflection.FieldInfo field = target.GetType().GetField(fieldName);
		if (field != null)
			field.SetValue(target, value());
	}
}
