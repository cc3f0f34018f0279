using UnityEngine;

public class HealthController : MonoBehaviour {
	public float health = 1f;

	/// <summary>
	/// Returns true when this damage killed the object, which is then destroyed.
	/// </summary>
	public bool doDamage(float damage, InventoryItem.Item by){
		health -= damage;
		if(health <= 0){
			Destroy(gameObject);
			return true;
		}
		return false;
	}
}
