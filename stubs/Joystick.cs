// Stand-in for the Joystick Pack's on-screen joystick, a third-party asset: Horizontal and Vertical are
// the drag's offset from the stick's centre in stick radii, held inside the unit circle.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	Vector3 drag;
	public float Horizontal => drag.x;
	public float Vertical => drag.y;

	public void Drag (float x, float y)
	{
		drag = new Vector3 (x, y, 0);
		if (drag.magnitude > 1) drag = drag.normalized;
	}
}
