/*
 * Exercises the sleep screen, input-device tracking, slider colours, pad submit, the preview flag
 * fetched over HTTP, save files and the title menu. Components are built with the SceneTest
 * helpers, then the tests step frames or simulated time. Sleep wires a SleepContentController with
 * buttons, text, images, a LoadingAnimation with three indicator objects, two tip sprites and
 * fixed quotes. Save and Write create save files in two ways: through SaveContainer's own saving
 * with a screenshot, and as a bare XmlSerializer dump. The listing, loading and deleting code
 * therefore meets both kinds.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
	/// <summary>
	/// Joystick buttons the tests treat as the pad's A, B and right buttons.
	/// </summary>
	const KeyCode padA = KeyCode.Joystick1Button0, padB = KeyCode.Joystick1Button1, padRight = KeyCode.Joystick1Button13;

	static SleepContentController Sleep()
	{
		GameObject Shown(string name) => new GameObject(name);
		Button ButtonNamed(string name) => Add<Button>(name);
		var screen = new GameObject("Sleep");
		screen.AddComponent<Canvas>();
		SleepContentController sleep = screen.AddComponent<SleepContentController>();
		sleep.btNext = ButtonNamed("Next");
		// Hooking the handlers to onClick lets OnSubmit and Program.click reach the paging code
		// the same way a real press would.
		sleep.btNext.onClick.AddListener(sleep.onNextButton);
		sleep.btPrevious = ButtonNamed("Previous");
		sleep.btPrevious.onClick.AddListener(sleep.onPreviousButton);
		sleep.btEnergyBar = ButtonNamed("Energy bar");
		sleep.tvQuote = Add<Text>("Quote");
		sleep.ivTut = Add<Image>("Tip");
		sleep.background = Add<Image>("Background");
		sleep.contentGameObject = Shown("Content");
		sleep.loadingAnimation = Add<LoadingAnimation>("Loading");
		sleep.loadingAnimation.loading = Shown("Loading indicator");
		sleep.loadingAnimation.startGame = Shown("Start prompt");
		sleep.loadingAnimation.youAreDead = Shown("You are dead");
		// youAreDead starts hidden, so only the Death content can be what turns it on.
		sleep.loadingAnimation.youAreDead.SetActive(false);
		sleep.tutImages = Sprites("tip", 2);
		sleep.quotes = new[] { "first/nsecond" };
		sleep.startingQuote = "start";
		sleep.journeyQuote = "journey";
		sleep.deathQuote = "death";
		// A 0.5 s fade each way means the 0.25 s checks below fall mid-fade and the 0.55 s totals
		// fall after the end.
		sleep.fadeInTime = sleep.fadeOutTime = 0.5f;
		return sleep;
	}

	[Fact]
	public void SleepScreenShowsEachContentType()
	{
		Hud();
		SleepContentController sleep = Sleep();
		Engine.Frame();
		// The first RandomNight call is expected to show a tip with the quote hidden, and the
		// second call the only quote. In this mode both paging buttons stay hidden.
		sleep.setUpContent(SleepContentController.ContentType.RandomNight, false);
		Assert.Equal("tip", sleep.ivTut.sprite.name.Substring(0, 3));
		Assert.True(sleep.ivTut.enabled && !sleep.tvQuote.enabled);
		sleep.setUpContent(SleepContentController.ContentType.RandomNight, false);
		Assert.Equal("first\nsecond", sleep.tvQuote.text);
		Assert.False(sleep.btNext.gameObject.activeSelf || sleep.btPrevious.gameObject.activeSelf);
		// Journey content shows the journey quote and the loading indicator, not the start prompt.
		sleep.setUpContent(SleepContentController.ContentType.JourneyFixedQuote, false);
		Assert.Equal("journey", sleep.tvQuote.text);
		Assert.True(sleep.loadingAnimation.loading.activeSelf && !sleep.loadingAnimation.startGame.activeSelf);
		// One frame after Journey content, the energy bar button appears. onEnergyBar puts one
		// EnergyBar in HUD slot 0, and the button is gone by the next frame.
		Engine.Frame();
		Assert.True(sleep.btEnergyBar.gameObject.activeSelf);
		sleep.onEnergyBar();
		Assert.Equal((InventoryItem.Item.EnergyBar, 1), (HUDController.instance.items[0].item, HUDController.instance.items[0].total));
		Engine.Frame();
		Assert.False(sleep.btEnergyBar.gameObject.activeSelf);
		sleep.setUpContent(SleepContentController.ContentType.Death, false);
		Engine.Frame();
		Assert.Equal("death", sleep.tvQuote.text);
		Assert.True(sleep.loadingAnimation.youAreDead.activeSelf);
		Assert.False(sleep.btEnergyBar.gameObject.activeSelf);

		// hideAll(true) fades out. At 0.25 s the content is already hidden, alpha is near 0.5 and
		// the canvas is still on. By 0.55 s alpha is 0 and the canvas is off.
		sleep.hideAll(true);
		Engine.Run(0.25f);
		Assert.False(sleep.contentGameObject.activeSelf);
		Assert.InRange(sleep.background.color.a, 0.4f, 0.6f);
		Assert.True(sleep.GetComponent<Canvas>().enabled);
		Engine.Run(0.3f);
		Assert.Equal(0, sleep.background.color.a);
		Assert.False(sleep.GetComponent<Canvas>().enabled);
		// Fading in keeps the content hidden until the background reaches full alpha.
		sleep.setUpContent(SleepContentController.ContentType.JourneyFixedQuote, true);
		Engine.Run(0.25f);
		Assert.False(sleep.contentGameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.True(sleep.contentGameObject.activeSelf);
		Assert.Equal(1, sleep.background.color.a);
	}

	[Fact]
	public void SleepScreenPagesWithKeysButtonsAndPadAndContinuesAfterLoading()
	{
		Add<InputController>("Input");
		Press(KeyCode.Mouse1);
		SleepContentController sleep = Sleep();
		Engine.Frame();
		// StartFixedQuoteAndAll gives three pages: the start quote, then the two tips. Previous is
		// hidden on page 0, and Next is hidden on page 2.
		sleep.setUpContent(SleepContentController.ContentType.StartFixedQuoteAndAll, false);
		Assert.Equal("start", sleep.tvQuote.text);
		Assert.False(sleep.btPrevious.gameObject.activeSelf);
		Press(KeyCode.D);
		Assert.Equal("tip0", sleep.ivTut.sprite.name);
		sleep.btNext.OnSubmit(null);
		Assert.Equal(2, sleep.showing);
		Assert.False(sleep.btNext.gameObject.activeSelf);
		// Moving right on the last page stays at 2. The three steps back (A, Previous, left arrow)
		// go 2, 1, 0 and then stay at 0.
		Press(KeyCode.RightArrow);
		Assert.Equal(2, sleep.showing);
		Press(KeyCode.A);
		sleep.btPrevious.OnSubmit(null);
		Press(KeyCode.LeftArrow);
		Assert.Equal(0, sleep.showing);

		// Holding the right stick to the right reaches page 2. Held left, it has not moved after 1
		// s but has moved one page by 2.1 s.
		Press(padRight);
		Assert.Equal(1, sleep.showing);
		Input.SetAxis("Joystick1RightX", 1);
		Engine.Run(1);
		Assert.Equal(2, sleep.showing);
		Input.SetAxis("Joystick1RightX", -1);
		Engine.Run(1);
		Assert.Equal(2, sleep.showing);
		Engine.Run(1.1f);
		Assert.Equal(1, sleep.showing);
		Input.SetAxis("Joystick1RightX", 0);
		// Pad A does not continue while loading. onLoadingDone swaps the loading indicator for the
		// start prompt, and pad A then continues.
		Press(padA);
		Assert.False(sleep.shouldContinue());
		sleep.onLoadingDone();
		Assert.True(sleep.loadingAnimation.startGame.activeSelf && !sleep.loadingAnimation.loading.activeSelf);
		Press(padA);
		Assert.True(sleep.shouldContinue());

		// A screen built while the pad was the last device used has its Next button disabled.
		SleepContentController padStarted = Sleep();
		Engine.Frame();
		Assert.False(padStarted.btNext.enabled);
	}

	[Fact]
	public void SliderColoursFollowTheInputType()
	{
		Add<InputController>("Input");
		Press(KeyCode.A);
		SliderSetUpController colours = Add<SliderSetUpController>("Settings");
		colours.sliders = new[] { Add<Slider>("FX") };
		// The two colours differ in the red channel, so r alone shows which colour went to normal
		// and which to pressed. Keyboard gives normal brown and pressed light brown, and the pad
		// swaps them.
		colours.lightBrownColor = new Color(1, 1, 1);
		colours.brownColor = new Color(0, 0, 0);
		Engine.Frame();
		Assert.Equal((0f, 1f), (colours.sliders[0].colors.normalColor.r, colours.sliders[0].colors.pressedColor.r));
		Press(padA);
		Assert.Equal((1f, 0f), (colours.sliders[0].colors.normalColor.r, colours.sliders[0].colors.pressedColor.r));
	}

	[Fact]
	public void InputTypeFollowsTheDeviceUsedLast()
	{
		Add<InputController>("Input");
		Press(KeyCode.A);
		Assert.Equal(InputController.InputType.Keyboard, InputController.getInput());
		Press(padB);
		// After loading another level, a fresh InputController still reports Controller, so the
		// last device used outlasts the scene load.
		Application.LoadLevel(1);
		Engine.Frame();
		Add<InputController>("Input");
		Engine.Frame();
		Assert.Equal(InputController.InputType.Controller, InputController.getInput());
		Press(KeyCode.A);
		Assert.Equal(InputController.InputType.Keyboard, InputController.getInput());
		// A left stick offset of 0.2 does not switch to Controller, but a full D-pad press does.
		Input.SetAxis("Joystick1LeftX", 0.2f);
		Engine.Frame();
		Assert.Equal(InputController.InputType.Keyboard, InputController.getInput());
		Input.SetAxis("Joystick1DpadY", -1);
		Engine.Frame();
		Assert.Equal(InputController.InputType.Controller, InputController.getInput());
		// A mouse press while the D-pad is still held stays Controller. Only after both are
		// released does a new mouse click switch back to Keyboard.
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Assert.Equal(InputController.InputType.Controller, InputController.getInput());
		Input.SetAxis("Joystick1DpadY", 0);
		Input.SetMouseButton(0, false);
		Engine.Frame();
		Press(KeyCode.Mouse0);
		Assert.Equal(InputController.InputType.Keyboard, InputController.getInput());
	}

	[Fact]
	public void PadASubmitsTheSelectedButton()
	{
		var events = new GameObject("EventSystem");
		EventSystem eventSystem = events.AddComponent<EventSystem>();
		// Engine.Set gives the module's es member the event system, so the pad A press is routed
		// to its selected object.
		Engine.Set(events.AddComponent<XboxInputModule>(), "es", eventSystem);
		int clicks = 0;
		Button play = Add<Button>("Play");
		play.onClick.AddListener(() => clicks++);
		eventSystem.SetSelectedGameObject(play.gameObject);
		Press(padA);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void PreviewFlagFollowsTheNumberTheServerAnswers()
	{
		// Binding a TcpListener to port 0 gets a free port from the system. It is released again
		// so HttpListener can listen on that exact port.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
		port.Stop();
		var server = new HttpListener();
		server.Prefixes.Add(address);
		server.Start();
		string answer = null, asked = null;
		// The background loop answers every request with the current answer and records the
		// requested path.
		Task.Run(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext context = server.GetContext();
				asked = context.Request.Url.AbsolutePath;
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
				context.Response.Close();
			}
		});
		// The test expects ShowIfPreview to request /showPreview.txt under this base address.
		Environment.SetEnvironmentVariable("WWW_BASE", address);
		try
		{
			// An answer of 2 meets equalOrBigger 2 and shows the badge. Both 1 and the non-number
			// many leave it hidden.
			foreach ((string text, bool shown) in new[] { ("2", true), ("1", false), ("many", false) })
			{
				answer = text;
				ShowIfPreview preview = Add<ShowIfPreview>("Preview");
				preview.equalOrBigger = 2;
				preview.childDisplay = Add<Text>("Preview badge").transform;
				// Two frames give the request time to finish before the badge is checked.
				Engine.Frame();
				Engine.Frame();
				Assert.Equal(shown, preview.childDisplay.gameObject.activeSelf);
				Assert.Equal("/showPreview.txt", asked);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("WWW_BASE", null);
			server.Stop();
		}
	}

	static SaveContainer Save(int day, int camp)
	{
		// Claims the next free save id before the container is filled and saved as current.
		SaveContainer.getAndSetNextSaveFilePath();
		var save = new SaveContainer { dayNumber = day, campOn = camp, secondsPlayed = 3661 };
		save.inventoryItems.Add(new SaveInventoryItem((int)InventoryItem.Item.Log, 4));
		var woodland = new SaveCamp { name = "Woodland", fire = 2 };
		woodland.objects.Add(new SaveObject(3, 1, 1, 2, 0));
		woodland.droppedItems.Add(new SaveDroppedItem((int)InventoryItem.Item.Stick, 2, 1, 2, 3));
		woodland.gridItems.Add(new SaveGridItem(4, 5));
		save.addSaveCamp(new SaveCamp { name = "Woodland" });
		save.addSaveCamp(new SaveCamp { name = "Lake" });
		save.addSaveCamp(woodland);
		save.saveMeAsCurrent();
		save.saveScreenShot(new Texture2D(160, 80));
		return save;
	}

	/// <summary>
	/// Writes raw XML to the id's save path with no screenshot, bypassing SaveContainer's own
	/// saving.
	/// </summary>
	static void Write(SaveContainer save)
	{
		using (var file = File.Create(SaveContainer.getSaveFilePath(save.id)))
		{
			new XmlSerializer(typeof(SaveContainer)).Serialize(file, save);
		}
	}

	[Fact]
	public void SaveSlotsAreWrittenListedNewestFirstReadBackAndDeleted()
	{
		// With id 4 written by hand and one id taken by Save, the next free id is expected to be
		// 1.
		Write(new SaveContainer { id = 4, savedAtUTC = 1000, dayNumber = 1 });
		Save(9, 2);
		Assert.Equal(1, SaveContainer.getNextSaveFilePath());
		// Day 9, saved just now, comes before day 1, whose savedAtUTC is only 1000.
		var saves = SaveContainer.getSaves(false);
		Assert.Equal(new[] { 9, 1 }, saves.Select(s => s.dayNumber));
		SaveContainer loaded = saves[0];
		Assert.Equal((4, 2), (loaded.inventoryItems[0].total, loaded.campOn));
		Assert.Equal(new[] { "Lake", "Woodland" }, loaded.camps.Select(c => c.name));
		SaveCamp camp = loaded.getCampId("Woodland");
		Assert.Equal((3, 1), (camp.objects[0].objectId, camp.objects[0].state));
		Assert.Equal(new Vector3(1, 2, 3), camp.droppedItems[0].getPosition());
		Assert.Equal(5, camp.gridItems[0].y);
		Assert.Null(loaded.getCampId("Alpine"));
		Assert.Equal("1h: 02m", loaded.getPlayTime());
		// Only the save made through Save has a screenshot; the hand-written one returns null.
		Assert.Equal(80, loaded.getScreenshot(false).height);
		Assert.Null(saves[1].getScreenshot(false));
		// loadScreenShotInto leaves the image disabled until a frame has passed.
		Image shot = Add<Image>("Screenshot");
		loaded.loadScreenShotInto(shot);
		Assert.False(shot.enabled);
		Engine.Frame();
		Assert.True(shot.enabled);
		Assert.Equal(160, shot.sprite.texture.width);

		// deleteSelf removes the hand-written save's file. Making id 0 current and calling
		// deleteCurrentSave removes the other save and its screenshot.
		saves[1].deleteSelf();
		Assert.Single(SaveContainer.getSaves(true));
		Assert.False(File.Exists(SaveContainer.getSaveFilePath(4)));
		SaveContainer.setCurrentId(0);
		SaveContainer.deleteCurrentSave();
		Assert.Empty(SaveContainer.getSaves(false));
		Assert.False(File.Exists(SaveContainer.getSaveScreenshotFilePath(0)));
	}

	[Fact]
	public void TitleMenuListsDeletesAndLoadsSaves()
	{
		Write(new SaveContainer { id = 0, savedAtUTC = 100, dayNumber = 3, campOn = 3 });
		Write(new SaveContainer { id = 1, savedAtUTC = 200, dayNumber = 7 });
		File.WriteAllBytes(SaveContainer.getSaveScreenshotFilePath(1), new Texture2D(160, 80).EncodeToPNG());
		TitleScreenMainmenu menu = Program.buildTitleScreen();
		Assert.True(menu.titleMenu.activeSelf);
		Assert.True(Program.click("Continue"));
		// Four buttons list saves newest first (savedAtUTC 200 before 100). Unused buttons show
		// empty text.
		Assert.Equal(new[] { "Day 7", "Day 3", "", "" }, menu.continueGameButtons.Select(b => b.tvDay.text));
		Assert.True(menu.continueGameButtons[0].ivScreenshot.enabled && !menu.continueGameButtons[2].ivScreenshot.enabled);
		// Clicking a slot with no save does not open the play/delete prompt.
		Program.click("Slot 4");
		Assert.False(menu.playDeletePrompt.activeSelf);
		Program.click("Slot 1");
		Program.click("Delete");
		Assert.True(menu.deleteConfirmPrompt.activeSelf);
		// Back steps out one level at a time, from the delete confirm to the play/delete prompt to
		// closed.
		menu.onGlobalBackPressed();
		Assert.True(menu.playDeletePrompt.activeSelf);
		menu.onGlobalBackPressed();
		Assert.False(menu.playDeletePrompt.activeSelf);
		Program.click("Slot 1");
		Program.click("Delete");
		Program.click("Yes delete");
		// After the confirmed delete, only the day-3 save and one XML file remain.
		Assert.Equal(new[] { "Day 3", "", "", "" }, menu.continueGameButtons.Select(b => b.tvDay.text));
		Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.xml"));
		Program.click("Slot 1");
		Program.click("Play");
		// The load is delayed: no level is loaded after 0.5 s, Mountain is loaded by 1.5 s, and
		// the Load pref is set to 1.
		Engine.Run(0.5f);
		Assert.Null(Application.loadedLevelName);
		Engine.Run(1);
		Assert.Equal("Mountain", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Load"));
	}

	[Fact]
	public void TitleMenuSettingsHowToPlayBackAndStore()
	{
		TitleScreenMainmenu menu = Program.buildTitleScreen();
		Press(KeyCode.A);
		Program.click("Settings");
		menu.fxVolume.value = 0.4f;
		menu.onFxSliderChanged();
		menu.musicVolume.value = 0.6f;
		menu.onMusicSliderChanged();
		// The sliders are zeroed without calling the change handlers. Going back is expected to
		// restore the 0.4 and 0.6 stored through those handlers.
		menu.fxVolume.value = menu.musicVolume.value = 0;
		Program.click("Settings back");
		Assert.True(menu.titleMenu.activeSelf && !menu.settingsMenu.activeSelf);
		Assert.Equal((0.4f, 0.6f), (menu.fxVolume.value, menu.musicVolume.value));

		Program.click("How to play");
		// With keyboard input, the how-to-play images are the PC set. The third Next leaves the
		// controls menu for the title menu.
		Assert.Equal("PC tutorial 1", menu.ivControl.sprite.name);
		Program.click("Next");
		Program.click("Next");
		Assert.Equal("PC tutorial 3", menu.ivControl.sprite.name);
		Program.click("Next");
		Assert.True(menu.titleMenu.activeSelf && !menu.controlsMenuObject.activeSelf);

		Program.click("New Game");
		Assert.True(menu.characterSelect.activeSelf);
		// Pad B leaves character select and reselects New Game, so pad A reopens it, this time
		// with the controller back button shown.
		Press(padB);
		Assert.True(menu.titleMenu.activeSelf && !menu.characterSelect.activeSelf);
		Assert.Equal("New Game", UnityEngine.Object.FindObjectOfType<EventSystem>().currentSelectedGameObject.name);
		Press(padA);
		Assert.True(menu.characterSelect.activeSelf && menu.controllerBackButton.activeSelf);

		menu.onShow();
		Engine.Frame();
		// The Buy button stays shown through a click and a restore while nothing is owned. It
		// hides one frame after mappack is in AppStore.owned.
		Assert.True(menu.buyGameObject.activeSelf && !menu.restorePurchaseGameObject.activeSelf);
		Program.click("Buy");
		menu.onRestorePurchase();
		Engine.Frame();
		Assert.True(menu.buyGameObject.activeSelf);
		AppStore.owned.Add("mappack");
		Engine.Frame();
		Assert.False(menu.buyGameObject.activeSelf);
		Program.click("Exit");
		Assert.True(Application.quitRequested);
	}
}
