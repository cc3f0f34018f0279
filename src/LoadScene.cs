using UnityEngine;

public class LoadScene : MonoBehaviour
{
	private float startTime;
	// Use this for initialization
	void Start ()
	{
		Debug.Log("Loader Scene");
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Strict comparison waits until more than 0.5 s after Start; until the load replaces the
		// scene, this can run again each frame.
		if (startTime + 0.5f < Time.time)
		{
			Debug.Log("Loader Scene Starting To Load");
			Application.LoadLevel(2);
		}
	}
}
