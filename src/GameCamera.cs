/*
 * Keeps the camera on a radius-10 circle on the ball's side, turned toward the vertical axis, with
 * the light rotated alongside, and it only runs when ManualUpdate is called. It sums the turned
 * angle; in Climb mode it rises toward targetY, otherwise it sinks 2 units per full turn.
 */
using UnityEngine;
	
public class GameCamera: MonoBehaviour 
	{

		public GameObject ball;
		public Container container;
		float lastAngle;
		public float totalRotation;

		public Light mylight;

		public GameObject myCylinder;
		public float angle;
		public float cytemp;
		public float targetY;

		// Use this for initialization
		void Start () 
		{
			lastAngle=0;
			cytemp = myCylinder.transform.rotation.y;
		}

		public void ManualUpdate () 
		{
		float dx = ball.transform.position.x;
		float dz = ball.transform.position.z;

		// A ball at (3, _, 4) puts the camera at x 6, z 8.
		float x = (dx*10) / (Mathf.Sqrt (Mathf.Pow (dx, 2) + Mathf.Pow (dz, 2)));
		float z = (dz*10) / (Mathf.Sqrt (Mathf.Pow (dx, 2) + Mathf.Pow (dz, 2)));

		if (container.is_gameover==false){
			angle = 180+Mathf.Atan2 (x, z)*180/Mathf.PI;
			transform.rotation = Quaternion.Euler (new Vector3 (12, angle, transform.rotation.eulerAngles.z));
			mylight.transform.rotation = Quaternion.Euler (new Vector3 (50, angle+330, mylight.transform.rotation.eulerAngles.z));

		float deltaRotation;
		// Treats a change of more than 180 degrees as a wrap across 0/360 and counts only the short
		// way around.
		if (Mathf.Abs (angle - lastAngle)>180) {
		deltaRotation = 360-Mathf.Abs (angle - lastAngle);
		} else {
		deltaRotation = Mathf.Abs (angle - lastAngle);
		}
		totalRotation += deltaRotation;
		lastAngle = angle;

		if (container.mymode == GameMode.Climb) {
		if (transform.position.y < targetY) {
		transform.position = new Vector3 (x, transform.position.y + 0.036f, z);
		} else {
		transform.position = new Vector3 (x, transform.position.y, z);
		}
		} else {
		// A totalRotation of 720 gives y = -4 + 4 = 0.
		float yPosition = -2 * Mathf.Abs (totalRotation / 360);
		transform.position = new Vector3 (x, yPosition + 4, z);
		}
		}
		}
		}
