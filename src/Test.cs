/*
 * Debug logger: Awake registers this object with NotificationCenter for eight notification names.
 * Each name is matched by a handler of the same name that writes the notification's beat, and
 * usually its content, to the console. Since debug is set to false in Awake and nothing else in
 * the class changes it, every handler returns before reading data.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	bool debug;
	private void Awake() {
		// The registered names match the handler methods below one for one.
		NotificationCenter.DefaultCenter.AddObserver(this, "Stilt_beats");
		NotificationCenter.DefaultCenter.AddObserver(this, "Stilt_name");
		NotificationCenter.DefaultCenter.AddObserver(this, "Teach_beats");
		NotificationCenter.DefaultCenter.AddObserver(this, "Action_beats");
		NotificationCenter.DefaultCenter.AddObserver(this, "Blood_apear");
		NotificationCenter.DefaultCenter.AddObserver(this, "BeatUpdate");
		NotificationCenter.DefaultCenter.AddObserver(this, "TapDown");
		NotificationCenter.DefaultCenter.AddObserver(this, "Mark");

		debug = false;
	}

	void Update () {
	}


	private void Stilt_beats(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}

		// Unboxing with (int) succeeds only for a boxed int; a boxed long or float under beat or
		// content throws InvalidCastException.
		int beat = (int)note.data["beat"];
		int content = (int)note.data["content"];
		Debug.Log("Stilt_beats =====> beat : "+ beat +"     content : "+ content);
	}

	private void Stilt_name(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}

		int beat = (int)note.data["beat"];
		// Stilt_name is the only handler whose content is read as a string.
		string content = (string)note.data["content"];
		Debug.Log("Stilt_name =====> beat : "+ beat +"     content : "+ content);
	}

	private void Teach_beats(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}
		
		int beat = (int)note.data["beat"];
		int content = (int)note.data["content"];
		Debug.Log("Teach_beats =====> beat : "+ beat +"     content : "+ content);
	}

	private void Action_beats(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}
		
		int beat = (int)note.data["beat"];
		int content = (int)note.data["content"];
		Debug.Log("Action_beats =====> beat : "+ beat +"     content : "+ content);
	}

	private void Blood_apear(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}
		
		int beat = (int)note.data["beat"];
		int content = (int)note.data["content"];
		Debug.Log("Blood_apear =====> beat : "+ beat +"     content : "+ content);
	}

	private void Mark(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}
		
		int beat = (int)note.data["beat"];
		int content = (int)note.data["content"];
		Debug.Log("Mark =====> beat : "+ beat +"     content : "+ content);
	}
	
	private void BeatUpdate(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}
		
		// BeatUpdate and TapDown read only the beat key.
		int beat = (int)note.data["beat"];
		Debug.Log("BeatUpdate =====> beat : "+ beat );
	}
	
	private void TapDown(NotificationCenter.Notification note) {
		if(!debug) {
			return ;
		}
		
		int beat = (int)note.data["beat"];
		Debug.Log("TapDown =====> beat : "+ beat);
	}
}
