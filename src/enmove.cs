using UnityEngine;

public class enmove : MonoBehaviour {

	// Called when the skeleton attacks: neither forces nor the velocity it had move the player again.
	public void enatt()
	{
		GetComponent<Rigidbody> ().isKinematic = true;
	}
}
