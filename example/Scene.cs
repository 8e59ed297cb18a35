// What the game's scene would hold, built in code: its objects, with the fields the inspector would
// set. Objects are built in the order of the project's script execution: the saved data and the
// stage tables first, so UserSaveData answers GPGSManager's sign-in and StageData's Start runs before MainGame's.
using UnityEngine;

/// <summary>
/// Engine.LoadScene comes only after all the wiring below, so whatever it starts finds every
/// reference already set.
/// </summary>
public class Scene
{
	public GameObject Home, InGame, GameOver, GameExit, CrossExit, TutorialPanel;
	public MainGame mainGame;
	public IconAction icons;
	public Tutorial tutorial;
	public Camera mainCamera, viewportCamera;
	public CameraShake camShake;
	public LineEffect trail;
	public UIViewport viewport;
	public LV0_RQChanger rqChanger;
	public UILabel infoLabel;
	public UISprite comboSprite, crossExitBG, homeSound, gameOverSound;

	/// <summary>
	/// The parent is set before SetActive. An object made inactive stays hidden until game code
	/// activates it, so only Home and InGame show at start.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Add makes a new object for each component. Where components must share one object, as the
	/// camera and its shake do, the code calls AddComponent on that object directly.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	public Scene()
	{
		Add<UserSaveData>("UserSaveData");
		var sound = Add<SoundManager>("SoundManager");
		sound.TouchSound = new AudioClip[8];
		// i runs from 0 to 7, naming the clips Touch_1 to Touch_8.
		for (int i = 0; i < 8; i++) sound.TouchSound[i] = Clip("Touch_" + (i + 1));
		sound.EventFailSound = Clip("EventFail");
		sound.BoombSound = Clip("Boomb");
		sound.ComboCountSound = new[] { Clip("Combo_1"), Clip("Combo_2"), Clip("Combo_3") };
		Add<StageData>("StageData");
		Add<GPGSManager>("GPGSManager");
		Add<AdMob>("AdMob");
		Add<UnityMovie>("UnityMovie");

		var camObj = Obj("Main Camera");
		mainCamera = camObj.AddComponent<Camera>();
		// 720 / 2 = 360 world units from the centre to the top edge. With the 1280×720 screen, the
		// camera's half width is 360·1280/720 = 640, so one world unit is one pixel.
		mainCamera.orthographicSize = Screen.height / 2f;
		camShake = camObj.AddComponent<CameraShake>();

		var trailObj = Obj("LineEffect");
		var trailRenderer = trailObj.AddComponent<TrailRenderer>();
		trail = trailObj.AddComponent<LineEffect>();
		trail.Cam = mainCamera;

		var uiRoot = Obj("UI Root");
		InGame = Obj("InGame", uiRoot);
		Home = Obj("Home", uiRoot);
		GameOver = Obj("GameOver", uiRoot, false);
		GameExit = Obj("GameExit", uiRoot, false);
		CrossExit = Obj("CrossExit", uiRoot, false);
		TutorialPanel = Obj("Tutorial", uiRoot, false);
		crossExitBG = Add<UISprite>("CrossExitBG", CrossExit);
		crossExitBG.spriteName = "CrossExit_1";

		var comboObj = Obj("ComboImage", InGame);
		comboSprite = comboObj.AddComponent<UISprite>();
		comboSprite.spriteName = "Combo_Count_0";
		// The combo image starts fully transparent, and its tweens start disabled, so it stays
		// unseen until game code enables them.
		comboSprite.color = new Color(1f, 1f, 1f, 0f);
		Tween(comboObj.AddComponent<TweenAlpha>(), 1f);
		Tween(comboObj.AddComponent<TweenScale>(), 0.3f);

		var mainObj = Obj("MainGame");
		mainObj.AddComponent<AudioSource>();
		mainGame = mainObj.AddComponent<MainGame>();
		// The TrailRenderer goes to MainGame. The LineEffect component on the same object gets the
		// camera.
		mainGame.LineEffect = trailRenderer;
		mainGame.camShake = camShake;
		mainGame.CurrentScoreLabel = Add<UILabel>("Score", InGame);
		mainGame.TimeLabel = Add<UILabel>("Time", InGame);
		mainGame.ComboLabel = Add<UILabel>("Combo", InGame);
		// ComboImage sits on the same object as the combo sprite and both of its tweens.
		mainGame.ComboImage = comboObj.AddComponent<ComponetCollect>();
		mainGame.HomeBestScoreLable = Add<UILabel>("BestScore", Home);
		// These labels share names with the InGame and Home ones. They are told apart only by the
		// references kept here.
		mainGame.GameOverCurrentScoreLable = Add<UILabel>("Score", GameOver);
		mainGame.GameOverBestScoreLable = Add<UILabel>("BestScore", GameOver);
		mainGame.InGame = InGame;
		mainGame.GameOverUI = GameOver;
		mainGame.GameExitUI = GameExit;
		mainGame.CrossExitUI = CrossExit;
		mainGame.sprCrossExitBG = crossExitBG;

		var manager = Add<GameManager>("GameManager");
		// The board lives under InGame, so hiding that panel hides the board too.
		manager.UIRoot = Obj("Board", InGame);
		manager.MainGame = mainObj;
		manager.BoxPrefab = BoxPrefab();

		tutorial = TutorialPanel.AddComponent<Tutorial>();
		tutorial.Image = TutorialPanel.AddComponent<UISprite>();
		tutorial.Image.spriteName = "turo_1";

		icons = Add<IconAction>("IconAction");
		icons.camShake = camShake;
		icons.GameExitUI = GameExit;
		icons.CrossExitUI = CrossExit;
		icons.sprCrossExitBG = crossExitBG;
		icons.HomeUI = Home;
		icons.GameOverUI = GameOver;
		icons.Tutorial = TutorialPanel;
		// Each sound sprite is kept both in IconAction and in Scene, which Host.Screen reads.
		icons.Home_sprSound = homeSound = Add<UISprite>("Sound", Home);
		icons.GameOver_sprSound = gameOverSound = Add<UISprite>("Sound", GameOver);

		infoLabel = Add<UILabel>("GameInfo", InGame);
		// TestGameInfoLabel writes into the same label that Host prints as "info".
		Add<TestGameInfoLabel>("TestGameInfoLabel").infoLabel = infoLabel;
		Add<GPGS_Gui>("GPGS_Gui");

		var viewObj = Obj("Viewport Camera");
		viewportCamera = viewObj.AddComponent<Camera>();
		viewport = viewObj.AddComponent<UIViewport>();
		viewport.topLeft = Obj("TopLeft", uiRoot).transform;
		// The two corners span a 640×360 rectangle centred on the UI root.
		viewport.topLeft.localPosition = new Vector3(-320f, 180f, 0f);
		viewport.bottomRight = Obj("BottomRight", uiRoot).transform;
		viewport.bottomRight.localPosition = new Vector3(320f, -180f, 0f);

		var meshObj = Obj("LV0");
		var mesh = meshObj.AddComponent<MeshRenderer>();
		mesh.sharedMaterials = new[] { new Material("LV0") };
		rqChanger = meshObj.AddComponent<LV0_RQChanger>();
		rqChanger._meshRender = mesh;
		// The changer is given 3100, while the material keeps its own renderQueue until the
		// changer acts on it.
		rqChanger._renderQueue = 3100;

		Engine.LoadScene();
	}

	static T Tween<T>(T tween, float duration) where T : UITweener
	{
		// A disabled tween does not advance. Returning the tween lets callers set "to" in the same
		// expression.
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	/// <summary>The box prefab: the tile, its image, count, effects and the score that pops up over it.</summary>
	static GameObject BoxPrefab()
	{
		var root = Obj("Box");
		var box = root.AddComponent<TouchBox>();
		box.tweenBouncePos = Tween(root.AddComponent<TweenPosition>(), 0.2f);
		// When the bounce ends, TweenEndBounceBox is called by name through reflection, so
		// renaming that method breaks the call.
		box.tweenBouncePos.onFinished.Add(new EventDelegate(box, "TweenEndBounceBox"));

		var image = Obj("BoxImage", root);
		box.BoxImage = image.AddComponent<UISprite>();
		// The collider sits on the image object, because Host's Reach checks BoxImage.collider.
		image.AddComponent<Collider>();
		box.TouchSound = image.AddComponent<UIPlaySound>();
		box.CountLabel = Add<UILabel>("Count", root);

		box.objBoxEffect = Obj("BoxEffect", root);
		box.objBoxEffect.AddComponent<UISprite>();
		box.aniBoxEffect = box.objBoxEffect.AddComponent<UISpriteAnimation>();

		var funz = Obj("BoombFunz", root);
		// The burst sprite is transparent and its animation is off until game code starts them.
		funz.AddComponent<UISprite>().color = Color.clear;
		box.aniBoombFunzEffect = funz.AddComponent<UISpriteAnimation>();
		box.aniBoombFunzEffect.enabled = false;

		var score = Obj("BoxScore", root);
		score.AddComponent<UILabel>();
		// Once enabled, the score fades from alpha 1 to 0 and rises from the origin to y = 40 over
		// 1 second.
		Tween(score.AddComponent<TweenAlpha>(), 1f).to = 0f;
		Tween(score.AddComponent<TweenPosition>(), 1f).to = new Vector3(0f, 40f, 0f);
		box.boxScore = score.AddComponent<ComponetCollect>();
		return Engine.AsPrefab(root);
	}
}
