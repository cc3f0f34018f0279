/*
 * Flies a projectile straight toward a target transform, damages each HealthController it
 * overlaps, and on reaching or passing the target destroys the target and itself, leaving its item
 * on the ground unless it killed something or destoryOnHit is set.
 */
using UnityEngine;

public class ProjectileController : MonoBehaviour {
	public Transform aimAt;
	public float speed = 5f, buffer = 0.05f;
	public Vector2 velocity;
	public bool destoryOnHit;

	public float damage = 1f;

	public InventoryItem droppedItem;

	public Renderer objectRenderer;

	// Use this for initialization
	void Start () {
		// The direction is fixed once here; a target that moves later is not chased, only checked
		// against in Update.
		velocity = (v3To2(aimAt.transform.position) - v3To2(transform.position)).normalized;
		GetComponent<Rigidbody2D>().velocity = velocity*speed;


		Vector2 direction = GetComponent<Rigidbody2D>().velocity;
		float angle = Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

		// Sorting order is -10 times y, rounded, so an object lower on screen draws over one above
		// it; y = 1.2 gives -12.
		objectRenderer.sortingOrder = Mathf.RoundToInt(transform.position.y*-10);
	}

	void Update(){
		objectRenderer.sortingOrder = Mathf.RoundToInt(transform.position.y*-10);
		Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position,GetComponent<Collider2D>().bounds.extents.x);
		bool atPosition = false;
		bool killed = false;
		for(int x = 0; x < hits.Length;x++){
			if(hits[x].GetComponent<HealthController>() != null){
				// killed keeps only the result of the last damaged collider in the list.
				killed = hits[x].GetComponent<HealthController>().doDamage(damage, droppedItem.item);
				atPosition = true;
			}
		}

		// Passing the target on either axis in the direction of travel counts as arrival, e.g.
		// moving right with x beyond the target's x.
		if(	(velocity.x > 0 && transform.position.x > aimAt.transform.position.x) || 
			(velocity.x < 0 && transform.position.x < aimAt.transform.position.x) ||
			(velocity.y < 0 && transform.position.y < aimAt.transform.position.y) ||
			(velocity.y > 0 && transform.position.y > aimAt.transform.position.y)){
			atPosition = true;
		}

		if(atPosition){
			Destroy(aimAt.gameObject);
			if(!destoryOnHit && !killed){
				var rotateObject = HUDController.instance.createDroppedItem(droppedItem, transform.position);
				rotateObject.GetComponent<InventoryItemIndex>().spriteTransform.rotation = transform.rotation;
			}
			Destroy(this.gameObject);
		}
		Vector2 direction = GetComponent<Rigidbody2D>().velocity;
		float angle = Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	public static Vector2 v3To2(Vector3 v3){
		return new Vector2(v3.x,v3.y);
	}

}
