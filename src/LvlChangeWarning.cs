using UnityEngine;

/// <summary>
/// Warnt den Spieler sobald eine neue Map erreicht wird.
/// </summary>
public class LvlChangeWarning : MonoBehaviour {
	
	private GameObject text;
	public string message = string.Empty;
	private string actual = string.Empty;
	
	//Sucht das Textobjekt 
	void Awake ()
	{
		// Needs a scene object named "_text" with a TextMesh.
		text = GameObject.Find("_text");
	}
	
		/// <summary>
	/// Wenn was den Trigger betritt wird die Nachricht angezeigt.
	/// </summary>
	/// <param name="other">andere Objekte im Spiel die den Uncover trigger betreten.</param>
	void OnTriggerEnter(Collider other){
		// actual feeds both the TextMesh and the OnGUI label in the top-left corner.
		actual = message;
		
		TextMesh mesh = text.GetComponent<TextMesh>();
		
		mesh.text = actual;
		}
		
	/// <summary>
	/// Wenn der Trigger verlassen wird die Nachricht entfernt.
	/// </summary>
	/// <param name="other">andere Objekte im Spiel die den Unvover trigger betreten.</param>
	void OnTriggerExit (Collider other)
	{
		// Any collider leaving clears the message, even if another is still inside.
		actual = string.Empty;
		
		TextMesh mesh = text.GetComponent<TextMesh>();
		
		mesh.text = actual;
	}
	
	void OnGUI(){
		 GUI.Label(new Rect(0, 0, 200, 20), actual);
	}

}
