/*
 * Moves rb directly from joystick input each frame, with horizontal motion at half moveSpeed,
 * until enatt is called.
 */
using UnityEngine;

public class enjoy : MonoBehaviour {
	
	public Rigidbody rb;
	
	public float moveSpeed;
	public float rotSpeed;
	
	public Joystick joystick;
	public Joystick rotjoy;
	
	float yang;
	bool enattacked;
	public bool rotjoyjs;
	float hang=30;

	void Update () {
		if (enattacked == false) {
			rb.position = new Vector3 (rb.position.x + joystick.Horizontal * (moveSpeed / 2) * Time.deltaTime, rb.position.y, rb.position.z + joystick.Vertical * moveSpeed * Time.deltaTime);

			if (Input.GetKey (KeyCode.R)) {
				rb.isKinematic = false;
				rb.transform.Rotate (10, 20, 10);
			}
		}
	}
	public void yanglimit()
	{
		// Clamps yang to the range -29 to 29; for example, -35 becomes -29.
		if (yang < -29) {
			yang = -29;
		}
		else if (yang > 29) {
			yang = 29;
		}
	}
	public void enatt()
	{
		enattacked = true;
	}
	public void yangplus()
	{
		// yang is overwritten from the current z angle plus rotSpeed, not added to.
		yang = transform.eulerAngles.z + rotSpeed;
	}
}
