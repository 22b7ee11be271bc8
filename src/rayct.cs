using UnityEngine;

/// <summary>
/// The player's aiming ray, cast from its position along its forward.
/// </summary>
public class rayct : MonoBehaviour {

	public float range = 100f;
	public bool targetaimed;
	RaycastHit hit;

	// rigidatt reads targetaimed without calling shoot, so the ray is cast every frame.
	void Update () {
		shoot ();
	}
	public void shoot()
	{
		targetaimed = Physics.Raycast (transform.position, transform.forward, out hit, range);
	}
	// The name of what the ray met.
	public string target()
	{
		return hit.transform.name;
	}
}
