using UnityEngine;
using System.Collections;

public class ShowIfPreview : MonoBehaviour {
	
	public Transform childDisplay; // Hiermit wird eingegeben welches Unterobjekt vorhanden ist
	
	private string previewUrl = "https://preview-host.example/showPreview.txt"; // Hier wird der Link wo das vorschau Check liegt eingegeben (nicht ändern!)
	public int equalOrBigger = 1; // Wenn die Zahl in der Url gleich gross oder grösser ist dann zeig es an, hier steht die Zahl die erreicht werden muss  
	public bool previewWeb = true;

	private void Start () {
		// Hidden first so it only appears once the fetched number passes.
		childDisplay.gameObject.SetActive(false); // An der anfang so machen, dass es nicht in der Szene existiert
		StartCoroutine(getStatus()); 
	}


	IEnumerator getStatus () { // Abfrage der showPreview.txt
		WWW www = new WWW(previewUrl);
		yield return www;
	
		// Text that is not an integer makes this throw, so the element then stays hidden.
		if (int.Parse(www.text) >= equalOrBigger) // Wenn die Zahl in der Url gleich gross oder grösser ist dann zeig es an, deswegen equalOrBigger braucht man
			childDisplay.gameObject.SetActive(true);
	}
}
