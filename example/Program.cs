// The host's part for the title screen: builds the scene in code, as the scene file holds it, then
// reads lines from standard input: a button's name clicks it, "fx V" / "music V" set a slider,
// "key K" presses and releases a KeyCode, "quit" ends. The first argument is the data folder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the title screen once, then feeds it one text command at a time and prints what the menu
/// shows after each; every method works on the scene objects that buildTitleScreen made.
/// </summary>
public static class Program
{
	/// <summary>
	/// The Transform.parent setter keeps the world position, and every object here starts at the
	/// origin, so a child also sits at its parent's place; a null parent leaves the object at the
	/// scene's root.
	/// </summary>
	static GameObject make(string name, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// The listener is added while the screen is built; the returned object is what a menu field
	/// keeps when the menu needs the button itself.
	/// </summary>
	static GameObject button(string name, GameObject parent, UnityAction onClick)
	{
		GameObject g = make(name, parent);
		g.AddComponent<Button>().onClick.AddListener(onClick);
		return g;
	}

	// Builds the title screen as its scene holds it, and runs the scene's start.
	public static TitleScreenMainmenu buildTitleScreen()
	{
		make("Main Camera").AddComponent<Camera>();
		GameObject events = make("EventSystem");
		EventSystem eventSystem = events.AddComponent<EventSystem>();
		// The XboxInputModule goes on the EventSystem's own object because the EventSystem only
		// runs input modules found on its GameObject; Engine.Set hands the module that EventSystem
		// under the name es.
		Engine.Set(events.AddComponent<XboxInputModule>(), "es", eventSystem);
		make("InputController").AddComponent<InputController>();
		make("IAPController").AddComponent<IAPController>();
		GameObject black = make("BlackScreen");
		// Alpha 0 starts the black screen fully transparent.
		black.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		black.AddComponent<TitleScreenBlackScreenFade>();

		GameObject screen = make("TitleScreen");
		// The screen stays inactive while the menu's references are filled in, and is activated
		// only after all of them are set.
		screen.SetActive(false);
		TitleScreenMainmenu menu = screen.AddComponent<TitleScreenMainmenu>();
		menu.titleMenu = make("Title", screen);
		menu.firstSelect = button("New Game", menu.titleMenu, menu.onNewGameSelected);
		button("Continue", menu.titleMenu, () => menu.onContinueGameClicked());
		button("Settings", menu.titleMenu, menu.onSettingsButton);
		button("How to play", menu.titleMenu, menu.onHowToPlay);
		menu.buyGameObject = button("Buy", menu.titleMenu, menu.onPurchaseGame);
		menu.restorePurchaseGameObject = button("Restore", menu.titleMenu, menu.onRestorePurchase);
		menu.exitGameObject = button("Exit", menu.titleMenu, menu.onExitGame);

		menu.characterSelect = make("Character select", screen);
		menu.characterGameBackButton = button("Character back", menu.characterSelect, menu.onGlobalBackPressed);

		menu.continueGameMenu = make("Continue menu", screen);
		menu.continueGameButtons = new ContinueGameFile[4];
		for (int i = 0; i < 4; i++)
		{
			// Each lambda needs its own copy, because the loop variable is shared and would read 4
			// once the loop ends; with the copy, Slot 1 passes 0 and Slot 4 passes 3.
			int index = i;
			GameObject slot = button("Slot " + (i + 1), menu.continueGameMenu, () => menu.onContinueGameSelected(index));
			menu.continueGameButtons[i] = slot.AddComponent<ContinueGameFile>();
			// Each slot carries a day text, a play-time text and a screenshot image, which show
			// prints for every slot.
			menu.continueGameButtons[i].tvDay = make("Day", slot).AddComponent<Text>();
			menu.continueGameButtons[i].tvPlayTime = make("Play time", slot).AddComponent<Text>();
			menu.continueGameButtons[i].ivScreenshot = make("Screenshot", slot).AddComponent<Image>();
		}
		menu.continueGameBackButton = button("Continue back", menu.continueGameMenu, menu.onGlobalBackPressed);
		// The play-or-delete and delete-confirm prompts sit inside the continue menu, so they
		// count as shown only while it is.
		menu.playDeletePrompt = make("Play or delete", menu.continueGameMenu);
		menu.playContinueGameButton = button("Play", menu.playDeletePrompt, menu.loadSelected);
		button("Delete", menu.playDeletePrompt, menu.onDeleteSelected);
		menu.deleteConfirmPrompt = make("Delete confirm", menu.continueGameMenu);
		menu.yesDeleteContinueGameButton = button("Yes delete", menu.deleteConfirmPrompt, menu.onDeleteConfirm);

		menu.settingsMenu = make("Settings menu", screen);
		menu.fxVolume = make("FX volume", menu.settingsMenu).AddComponent<Slider>();
		menu.musicVolume = make("Music volume", menu.settingsMenu).AddComponent<Slider>();
		SliderSetUpController sliderColours = menu.settingsMenu.AddComponent<SliderSetUpController>();
		sliderColours.sliders = new[] { menu.fxVolume, menu.musicVolume };
		sliderColours.lightBrownColor = new Color(0.8f, 0.6f, 0.4f);
		sliderColours.brownColor = new Color(0.5f, 0.3f, 0.1f);
		menu.settingsBackButton = button("Settings back", menu.settingsMenu, menu.onGlobalBackPressed);

		menu.controlsMenuObject = make("How to play panel", screen);
		menu.ivControl = make("Control picture", menu.controlsMenuObject).AddComponent<Image>();
		button("Next", menu.controlsMenuObject, menu.onProgressHowTo);
		// Enumerable.Range(1, 3) yields 1, 2 and 3, so the sprites are named PC tutorial 1 to 3
		// and Tutorial 1 to 3; show prints the current one by that name.
		menu.pcTutorial = Enumerable.Range(1, 3).Select(i => new Sprite { name = "PC tutorial " + i }).ToArray();
		menu.mobileTutorial = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Tutorial " + i }).ToArray();
		// This back button hangs straight under the screen instead of under a panel, so show lists
		// it on its own.
		menu.controllerBackButton = button("Back", screen, menu.onGlobalBackPressed);
		screen.SetActive(true);
		Engine.Frame();
		menu.onShow();
		return menu;
	}

	// Clicks the button of that name when it is shown.
	public static bool click(string name)
	{
		// Takes the first Button whose object name matches exactly, so names are case-sensitive
		// and a duplicate name reaches only the first one found; the result tells whether any
		// matched.
		Button clicked = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
		clicked?.OnSubmit(null);
		return clicked != null;
	}

	static void Main(string[] args)
	{
		// The first argument becomes persistentDataPath before the screen is built, so the menu's
		// start-up already sees that folder.
		if (args.Length > 0) Application.persistentDataPath = args[0];
		TitleScreenMainmenu menu = buildTitleScreen();
		EventSystem eventSystem = UnityEngine.Object.FindObjectOfType<EventSystem>();
		show(menu, eventSystem);
		string line;
		// The loop runs only while no quit was asked for, loadedLevel is -1 and loadedLevelName is
		// null; end of input or a line that trims to quit also ends it.
		while (!Application.quitRequested && Application.loadedLevel == -1 && Application.loadedLevelName == null
			&& (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			// A limit of 2 keeps the rest of the line together: "fx 0.5" gives fx and 0.5, while
			// "How to play" gives How and "to play", falls through to the last branch and is
			// clicked by the whole trimmed line.
			string[] words = line.Trim().Split(' ', 2);
			if (words[0] == "fx" || words[0] == "music")
			{
				Slider slider = words[0] == "fx" ? menu.fxVolume : menu.musicVolume;
				// Invariant culture reads "0.5" with a dot in any locale; text that is not a
				// number throws FormatException, and a bare "fx" has no second word and throws as
				// well.
				slider.value = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
				// The menu's handler is called only after the value is set, so it reads the new
				// value.
				if (words[0] == "fx") menu.onFxSliderChanged(); else menu.onMusicSliderChanged();
			}
			else if (words[0] == "key")
			{
				// The name is case-sensitive, such as Joystick1Button1; an unknown name throws
				// ArgumentException.
				KeyCode key = Enum.Parse<KeyCode>(words[1]);
				// The key is held through one frame and released after it, so the game sees it go
				// down in that frame and come up in a later one.
				Input.SetKey(key, true);
				Engine.Frame();
				Input.SetKey(key, false);
			}
			else
			{
				// Any other line is taken as a button name; an unknown one is reported and the
				// loop goes on.
				if (!click(line.Trim())) Console.WriteLine("No button shown named " + line.Trim());
			}
			Engine.Run(1f);
			show(menu, eventSystem);
		}
		// Tells whether the loop stopped for a level request or a quit; end of input or the quit
		// command prints neither line.
		if (Application.loadedLevelName != null) Console.WriteLine("Level asked for: " + Application.loadedLevelName);
		if (Application.quitRequested) Console.WriteLine("The game quit.");
	}

	static void show(TitleScreenMainmenu menu, EventSystem eventSystem)
	{
		// A destroyed menu compares equal to null, so once it is gone nothing is printed.
		if (menu == null) return;
		GameObject[] panels = { menu.titleMenu, menu.characterSelect, menu.continueGameMenu, menu.playDeletePrompt, menu.deleteConfirmPrompt,
			menu.settingsMenu, menu.controlsMenuObject, menu.controllerBackButton, menu.buyGameObject, menu.restorePurchaseGameObject };
		// activeInHierarchy leaves out a panel whose parent is hidden, such as the delete prompt
		// while the continue menu is off.
		Console.WriteLine("Shown: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		Console.WriteLine("Selected: " + eventSystem.currentSelectedGameObject?.name);
		// The slot, volume and how-to lines test the panel's own active flag, not its parents'.
		if (menu.continueGameMenu.activeSelf)
		{
			foreach (ContinueGameFile slot in menu.continueGameButtons)
			{
				// A slot whose screenshot image is disabled prints only its day and play time.
				Console.WriteLine(slot.name + ": " + slot.tvDay.text + " | " + slot.tvPlayTime.text + (slot.ivScreenshot.enabled ? " | screenshot" : ""));
			}
		}
		if (menu.settingsMenu.activeSelf) Console.WriteLine("FX volume: " + menu.fxVolume.value + ", music volume: " + menu.musicVolume.value);
		if (menu.controlsMenuObject.activeSelf) Console.WriteLine("How to play: " + menu.ivControl.sprite?.name);
	}
}
