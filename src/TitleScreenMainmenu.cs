/*
 * Runs the title screen's panels: the main menu, character select, the continue list with its
 * play/delete and delete-confirm prompts, settings and the how-to-play pages. Awake hides every
 * panel, onShow returns to the main menu, and the button handlers swap which panel is active. With
 * a controller, each handler moves EventSystem focus to the panel's first control and shows
 * controllerBackButton instead of the panel's own back button, while Update maps A and B to the
 * tutorial and to back. selectedId, set when a save slot is picked, is what delete and load act
 * on, and loading fades out before loading the save's camp scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;


public class TitleScreenMainmenu : MonoBehaviour {

	public GameObject firstSelect;
	EventSystem eventS;


	public GameObject titleMenu;
	public GameObject characterSelect;
	public GameObject continueGameMenu;
	public GameObject playDeletePrompt;
	public GameObject deleteConfirmPrompt;

	/// <summary>
	/// Index into the save list, chosen in onContinueGameSelected; onDeleteConfirm and loadSelected
	/// use it to index a fresh SaveContainer.getSaves(true) list.
	/// </summary>
	private int selectedId;
	public ContinueGameFile[] continueGameButtons;

	public GameObject buyGameObject;
	public GameObject exitGameObject;
	public GameObject restorePurchaseGameObject;



	public GameObject settingsMenu;
	public Slider fxVolume;
	public Slider musicVolume;

	public GameObject controlsMenuObject;
	public Sprite[] pcTutorial;
	public Sprite[] mobileTutorial;
	public Image ivControl;

	public GameObject settingsBackButton;
	public GameObject controllerBackButton;
	public GameObject continueGameBackButton;
	public GameObject characterGameBackButton;
	public GameObject playContinueGameButton;
	public GameObject yesDeleteContinueGameButton;

	/// <summary>
	/// Camp of the save being loaded, held from loadSelected until the fade-out callback
	/// LoadCurrentLevel reads it.
	/// </summary>
	int campId;

	void Awake()
	{
		eventS = FindObjectOfType<EventSystem>();
		hideAll();
		SaveContainer.getSaves(false);
	}

	void Update()
	{
		// The restore-purchase button is forced hidden every frame, and the buy button is hidden
		// once the map pack is owned.
		restorePurchaseGameObject.SetActive(false);
		if(IAPController.hasMapPack())
		{
			buyGameObject.SetActive(false);
		}
		if(InputController.getInput() == InputController.InputType.Controller)
		{
			// skipController counts the frames the controls menu has been active and is read
			// before it is updated: it is 0 on the first frame and 1 on the second, so A only
			// advances the tutorial from the third frame on.
			if(skipController > 1 && GPInputController.getInstance().getSoloGamePad().getAButton().down)
			{
				onProgressHowTo();
			}
			skipController = controlsMenuObject.activeSelf?skipController+1:0;
			// Back fires when the B button is released.
			if(GPInputController.getInstance().getSoloGamePad().getBButton().up)
			{
				onGlobalBackPressed();
			}
		}
	}


	void hideAll()
	{
		titleMenu.gameObject.SetActive(false);
		characterSelect.gameObject.SetActive(false);
		continueGameMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		controlsMenuObject.gameObject.SetActive(false);
	}


	public void onShow()
	{
		titleMenu.gameObject.SetActive(true);
		characterSelect.gameObject.SetActive(false);
		continueGameMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		controlsMenuObject.gameObject.SetActive(false);
		controllerBackButton.gameObject.SetActive(false);
		if(InputController.getInput() == InputController.InputType.Controller)
		{
			// Selecting this object before the target changes the selection even if the target was
			// already selected. In the other branch, focus rests on this object rather than on a
			// button.
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(firstSelect);
		}else
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(this.gameObject);
		}

		// PlayerPrefs.GetFloat gives 0 for a missing key, so the sliders start at zero until a
		// value has been saved.
		fxVolume.value = PlayerPrefs.GetFloat("FXVolume");
		musicVolume.value = PlayerPrefs.GetFloat("MusicVolume");
	}

	public void onNewGameSelected()
	{
		eventS.SetSelectedGameObject(this.gameObject);

		eventS.SetSelectedGameObject(this.gameObject);
		titleMenu.gameObject.SetActive(false);
		characterSelect.gameObject.SetActive(true);
		if(InputController.getInput() == InputController.InputType.Controller)
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(this.gameObject);
			characterGameBackButton.gameObject.SetActive(false);
			controllerBackButton.gameObject.SetActive(true);
		}else
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(this.gameObject);
			characterGameBackButton.gameObject.SetActive(true);
		}
	}

	public void onSettingsButton()
	{
		settingsMenu.SetActive(true);
		titleMenu.gameObject.SetActive(false);
		if(InputController.getInput() == InputController.InputType.Controller)
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(fxVolume.gameObject);
			settingsBackButton.gameObject.SetActive(false);
			controllerBackButton.gameObject.SetActive(true);
		}else
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(this.gameObject);
			settingsBackButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Back steps out one level: from the play/delete prompt to the slot list, from delete confirm
	/// to the play/delete prompt, and from anywhere else to the main menu.
	/// </summary>
	public void onGlobalBackPressed()
	{
		if(continueGameMenu.activeSelf)
		{
			if(playDeletePrompt.activeSelf)
			{
				onContinueGameClicked(true);
			}else if(deleteConfirmPrompt.activeSelf)
			{
				deleteConfirmPrompt.SetActive(false);
				playDeletePrompt.SetActive(true);
				if(InputController.getInput() == InputController.InputType.Controller)
				{
					eventS.SetSelectedGameObject(this.gameObject);

					eventS.SetSelectedGameObject(playContinueGameButton);
				}
			}else
			{
				onShow();
			}
		}else
		{
			onShow();
		}
	}

	public void onDeleteSelected()
	{
		deleteConfirmPrompt.SetActive(true);
		playDeletePrompt.SetActive(false);
		if(InputController.getInput() == InputController.InputType.Controller)
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(yesDeleteContinueGameButton);
		}
	}

	public void onContinueGameClicked(bool useScreenShotCache = false)
	{
		titleMenu.gameObject.SetActive(false);
		continueGameMenu.gameObject.SetActive(true);
		deleteConfirmPrompt.SetActive(false);
		playDeletePrompt.SetActive(false);
		List<SaveContainer> saves = SaveContainer.getSaves(true);
		// Slots are filled by position, and slots past the save count get null. For example, two
		// saves and three buttons leave the third button empty, and saves beyond the button count
		// are not shown.
		for(int i = 0;i < continueGameButtons.Length;i++)
		{
			if(i < saves.Count)
			{
				continueGameButtons[i].setUp(saves[i], useScreenShotCache);
			}else
			{
				continueGameButtons[i].setUp(null, useScreenShotCache);
			}
		}
		if(InputController.getInput() == InputController.InputType.Controller)
		{
			eventS.SetSelectedGameObject(this.gameObject);

			// With no saves there is no slot worth focusing, so focus stays on this object.
			eventS.SetSelectedGameObject(saves.Count > 0?continueGameButtons[0].gameObject:this.gameObject);
			continueGameBackButton.gameObject.SetActive(false);
			controllerBackButton.gameObject.SetActive(true);
		}else
		{
			eventS.SetSelectedGameObject(this.gameObject);

			eventS.SetSelectedGameObject(this.gameObject);
			continueGameBackButton.gameObject.SetActive(true);
		}
	}

	public void onContinueGameSelected(int index)
	{
		// Picking an empty slot does nothing, because its index is not below the save count.
		if(index < SaveContainer.getSaves(true).Count)
		{
			selectedId = index;
			playDeletePrompt.SetActive(true);

			if(InputController.getInput() == InputController.InputType.Controller)
			{
				for(int i = 0;i < continueGameButtons.Length;i++)
				{
					continueGameButtons[i].makeNotButton();
				}
				eventS.SetSelectedGameObject(this.gameObject);
				eventS.SetSelectedGameObject(playContinueGameButton);
			}
		}
	}
	public void onDeleteConfirm()
	{
		SaveContainer.getSaves(true)[selectedId].deleteSelf();
		// The slot list is rebuilt after the deletion so it shows only the saves that remain.
		onContinueGameClicked(true);
	}
	public void loadSelected()
	{
		Debug.Log("Load Save: "+selectedId);
		PlayerPrefs.SetInt("Load",1);
		SaveContainer.setCurrentId(SaveContainer.getSaves(true)[selectedId].id);
		campId = SaveContainer.getSaves(true)[selectedId].campOn;
		// The scene load waits for the fade; LoadCurrentLevel is the callback, and it ignores the
		// bool it is given.
		TitleScreenBlackScreenFade.fadeOut(LoadCurrentLevel);
	}

	public void LoadCurrentLevel(bool b)
	{
		StartCoroutine(loadLevel(getCampName(campId)));
	}

	public string getCampName(int id)
	{
		// Ids other than 1 to 3 fall through to default, so both 0 and 7 load Woodland.
		switch(id)
		{
			case 0:
			default:
				return "Woodland";
			case 1:
				return "WoodlandLake";
			case 2:
				return "Alpine";
			case 3:
				return "Mountain";
		}
	}

	IEnumerator loadLevel(string levelName)
	{
		
		Debug.Log("Starting Load");
		AsyncOperation async = Application.LoadLevelAsync(levelName);
		yield return async;
		Debug.Log("Loading complete");

	}


	public void onExitGame()
	{
		Application.Quit();
	}

	public void onFxSliderChanged()
	{
		PlayerPrefs.SetFloat("FXVolume", fxVolume.value);
	}

	public void onMusicSliderChanged()
	{
		PlayerPrefs.SetFloat("MusicVolume", musicVolume.value);
	}

	public void onRestorePurchase()
	{
		IAPController.instance.restoreIOS();
	}

	public void onPurchaseGame()
	{
		IAPController.instance.promptForMapPack();
	}

	public void onHowToPlay()
	{
		controlsMenuObject.gameObject.SetActive(true);
		titleMenu.gameObject.SetActive(false);

		// Set to -1 so the increment in onProgressHowTo shows page 0 first.
		tutorialProgress = -1;
		onProgressHowTo();
	}
	int tutorialProgress = 0;
	int skipController = 0;

	public void onProgressHowTo()
	{		
		tutorialProgress++;
		Sprite[] tutorial = Application.isMobilePlatform?mobileTutorial:pcTutorial;

			// Past the last page the menu closes. With three pages, the calls show 0, 1 and 2, and
			// the fourth returns to the title menu.
			if(tutorialProgress>=tutorial.Length)
			{
				controlsMenuObject.gameObject.SetActive(false);
				onShow();
				return;
			}
			ivControl.sprite = tutorial[tutorialProgress];
	}
}
