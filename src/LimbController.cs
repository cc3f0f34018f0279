/*
 * Picks tree limbs by index, either at random or as the limb whose base or end point lies nearest
 * a position; limbBase and limbEnd are read as parallel arrays sharing one index.
 */
using UnityEngine;

public class LimbController : MonoBehaviour {
	public Transform baseOfTree;
	public Transform[] limbBase;
	public Transform[] limbEnd;

	public int getLimbId(){
		return Random.Range(0,limbBase.Length);
	}

	public int getLimbId(bool atEnd, Vector3 position){
		if(atEnd){
			return getClosestToPositionEnd(position);
		}else{
			return getClosestToPositionBase(position);
		}
	}

	public bool atEnd(Vector3 position){
		int closestBase = getClosestToPositionBase(position);

		// Only the nearest base's own end is compared, so a point equally far from both counts as
		// at the base.
		if(Vector3.Distance(position,limbBase[closestBase].transform.position)  <= Vector3.Distance(position,limbEnd[closestBase].transform.position) ){
			return false;
		}else{
			return true;
		}
	}

	public int getClosestToPositionBase(Vector3 position){
		// Starting at infinity lets the first limb always win; with an empty array the loop is
		// skipped and 0 is returned anyway.
		float distance = Mathf.Infinity;
		int chosen = 0;
		for(int x = 0; x < limbBase.Length; x++){
			if(Vector3.Distance(limbBase[x].transform.position, position) < distance){
				distance = Vector3.Distance(limbBase[x].transform.position, position);
				chosen = x;
			}
		}
		return chosen;
	}

	public int getClosestToPositionEnd(Vector3 position){
		float distance = Mathf.Infinity;
		int chosen = 0;
		for(int x = 0; x < limbEnd.Length; x++){
			if(Vector3.Distance(limbEnd[x].transform.position, position) < distance){
				distance = Vector3.Distance(limbEnd[x].transform.position, position);
				chosen = x;
			}
		}
		return chosen;
	}
}
