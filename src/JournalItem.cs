using UnityEngine;

/// <summary>
/// A journal entry, found by seeing seeObject or by collecting item; found is kept in PlayerPrefs
/// under key.
/// </summary>
[System.Serializable]
public class JournalItem {
	public enum FoundMethod {
		See, Collect
	}

	public enum CanSeeObject {
		Moose, Eagle, Waterfall, Cabin
	}

	public FoundMethod foundMethod;
	public CanSeeObject seeObject;
	public InventoryItem.Item item;
	public string key;

	public bool hasFound(){
		return PlayerPrefs.GetInt(key) == 1;
	}

	public void setHasFound(Transform where){
		PlayerPrefs.SetInt(key, 1);
		Debug.Log("Journal found: " + key + " at " + where.position);
	}
}
