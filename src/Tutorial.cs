/*
 * Tracks progress through a sequence of tutorial steps, storing the index of the current step in
 * PlayerPrefs under key, so progress persists and every query rereads it.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial {
	public TutorialStep[] steps;
	public string key;
	public Sprite mainIcon;

	public string mainText;

	public bool completed(){
		return getStepOn() >= steps.Length;
	}

	public int getStepOn(){
		// PlayerPrefs.GetInt returns 0 for a key never set, so an unseen tutorial starts at step
		// 0.
		return PlayerPrefs.GetInt(key);
	}

	public bool processTutorial(){
		bool status = false;
		if(getStepOn() < steps.Length){
			status = steps[getStepOn()].process(key,getStepOn());
		}
		return status;
	}

	public TutorialStep getStep(){
		if(getStepOn() < steps.Length){
			return steps[getStepOn()];
		}else{
			return null;
		}
	}

	public TutorialStep getLastStep(){
		if(getStepOn()-1 < steps.Length && getStepOn()-1 >= 0){
			return steps[getStepOn()-1];
		}else{
			return null;
		}
	}

	public void reset(){
		PlayerPrefs.SetInt(key,0);
	}
}
