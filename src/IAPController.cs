using UnityEngine;

/// <summary>
/// Purchases through the app store; the map pack counts only when the store says it is owned.
/// </summary>
public class IAPController : MonoBehaviour {
	public static IAPController instance;
	const string mapPackId = "mappack";

	void Awake(){
		instance = this;
	}

	public void promptForMapPack(){
		AppStore.purchase(mapPackId, bought => Debug.Log("Map pack bought: " + bought));
	}

	public void restoreIOS(){
		AppStore.restore(owned => Debug.Log("Purchases restored: " + string.Join(", ", owned)));
	}

	public static bool hasMapPack(){
		return AppStore.owns(mapPackId);
	}
}
