using UnityEngine;

public class TournamentParticleHandler : MonoBehaviour {
	public GameObject ps;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddParticles(){
		// Requires an object named "TournamentHandler" in the scene, or tournamentHandler is null.
		GameObject tournamentHandler = GameObject.Find ("TournamentHandler");
		string nationality = tournamentHandler.GetComponent<TurnamentHandler> ().GetNationality ();
		// Places one particle instance at every flag slot that FilterFlags returns for the
		// player's nation; before one is chosen, none, since "" is every empty winner slot's.
		if (nationality.Equals (string.Empty)) {
			return;
		}
		GameObject[] flagSlots = this.GetComponent<FlagSlotCreator> ().FilterFlags (nationality);
		foreach (GameObject fs in flagSlots) {
			GameObject instPS = Instantiate (ps);
			instPS.transform.position = fs.transform.position;
		}
	}
}
