/*
 * Defines one tutorial step and checks whether the game currently satisfies it: wood, sticks,
 * rocks, traps or berries in the HUD's player items, fires with wood or burning, or traps that are
 * placed, baited, holding or having held a rabbit. On success process stores step + 1 under the
 * tutorial's key, which moves Tutorial on to the next step, and returns true.
 */
using UnityEngine;
[System.Serializable]
public class TutorialStep {
	public enum StepType{
		FindWood,
		PlaceWood,
		StartFire,
		FindStick,
		FindBigRock,
		CraftTrap,
		CollectBerry,
		PlaceTrap,
		BaitTrap,
		CatchRabbit,
		CheckTrap
	}

	public StepType stepType;

	public Sprite mainIcon;

	public string mainText;

	/// <summary>
	/// Returns false and leaves the stored step unchanged while the condition is not met; each call
	/// checks live game state.
	/// </summary>
	public bool process(string mainKey, int step){
		switch (stepType) {
		case StepType.FindWood:
			for(int x=0; x < HUDController.instance.items.Length;x++){
				// Either a log or a stick in any player slot counts as wood.
				if(HUDController.instance.items[x].item == InventoryItem.Item.Log || HUDController.instance.items[x].item == InventoryItem.Item.Stick){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		case StepType.PlaceWood:
			// FindObjectsOfType scans the scene on every call and finds only active FireController
			// objects.
			foreach(FireController s in GameObject.FindObjectsOfType<FireController>()){
				if(s.hasWood()){
					setCompletedStep(mainKey, step);
					return true;
				}
			}
			return false;
		case StepType.StartFire:
			foreach(FireController s in GameObject.FindObjectsOfType<FireController>()){
				if(s.onFire){
					setCompletedStep(mainKey, step);
					return true;
				}
			}
			return false;
		case StepType.FindStick:
			for(int x=0; x < HUDController.instance.items.Length;x++){
				if(HUDController.instance.items[x].item == InventoryItem.Item.Stick){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		case StepType.FindBigRock:
			for(int x=0; x < HUDController.instance.items.Length;x++){
				if(HUDController.instance.items[x].item == InventoryItem.Item.BigRock){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		case StepType.CraftTrap:
			for(int x=0; x < HUDController.instance.items.Length;x++){
				if(HUDController.instance.items[x].item == InventoryItem.Item.Trap){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			// A trap already placed also completes the step.
			if(GameObject.FindObjectsOfType<TrapController>().Length > 0){
				setCompletedStep(mainKey,step);
				return true;
			}
			return false;
		case StepType.CollectBerry:
			for(int x=0; x < HUDController.instance.items.Length;x++){
				if(HUDController.instance.items[x].item == InventoryItem.Item.Berry){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		case StepType.PlaceTrap:
			if(GameObject.FindObjectsOfType<TrapController>().Length > 0){
				setCompletedStep(mainKey,step);
				return true;
			}
			return false;
		case StepType.BaitTrap:
			// The loop re-queries all traps both for its bound and for each element on every
			// iteration.
			for(int x = 0; x < GameObject.FindObjectsOfType<TrapController>().Length;x++){
			if(GameObject.FindObjectsOfType<TrapController>()[x].isSet()){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		case StepType.CatchRabbit:
			for(int x = 0; x < GameObject.FindObjectsOfType<TrapController>().Length;x++){
				if(GameObject.FindObjectsOfType<TrapController>()[x].hasRabbit()){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		case StepType.CheckTrap:
			for(int x = 0; x < GameObject.FindObjectsOfType<TrapController>().Length;x++){
				if(GameObject.FindObjectsOfType<TrapController>()[x].hadRabbit()){
					setCompletedStep(mainKey,step);
					return true;
				}
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// The stored value is the index of the next step; completing the last step, e.g. step 2 of 3,
	/// stores 3, which makes Tutorial.completed true.
	/// </summary>
	public void setCompletedStep(string mainKey, int step){
		PlayerPrefs.SetInt(mainKey,step+1);

	}
}
