using UnityEngine;

public class TrapController : MonoBehaviour {
	/// <summary>
	/// None: idle, so picking it up gives back a Trap item. Set: baited. Caught: a rabbit in it.
	/// Checked: the rabbit taken out.
	/// </summary>
	public enum State {
		None, Set, Caught, Checked
	}

	public State state;

	public bool isSet(){
		return state == State.Set;
	}

	public bool hasRabbit(){
		return state == State.Caught;
	}

	public bool hadRabbit(){
		return state == State.Checked;
	}
}
