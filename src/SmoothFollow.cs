/*
 * Keeps a camera following a physics-driven target and drives speed and snow effects from that
 * target's velocity. Each LateUpdate first sets the snow particles' sideways force and the
 * speed-effect fade from the target's Rigidbody velocity. It then places the camera in one of two
 * modes chosen by thirdPerson: a side view that tracks x and y with offsets, or a view from a
 * fixed x that looks at the target. Other objects switch behaviour through enabled and isFlying.
 * While flying is set, zoomCamera eases the offsets and the orthographic size each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmoothFollow : MonoBehaviour {

		public Transform target;
		
		public float distance = 10.0f;
		public float height = 5.0f;
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;
		public  bool enable;
		public bool	thirdPerson;
		
		private bool fly;
		
		public float Xdecalage = 2.0f;
		public float Ydecalage = 0.5f;


		public GameObject speedFX; 
		public GameObject fx1;
		
		public GameObject fx2;
		public GameObject fx3;

		/// <summary>
		/// Records whether the speed effect has been faded in, so crossing the threshold starts one
		/// fade tween rather than one every frame.
		/// </summary>
		bool fxVisible;

		GameObject velocityPoint;

		public GameObject overSpeedEffect;
		public ParticleSystem snowParticleSystem;
		ParticleSystem.ForceOverLifetimeModule snowPS;
		float speedPS = 1f;

	/// <summary>
	/// Sets the three fx objects to zero alpha before any tween runs, so fx1, fx2 and fx3 must
	/// already be assigned when Awake runs.
	/// </summary>
	public virtual void Awake () {
		updateAlpha (0);
		velocityPoint = new GameObject();
		velocityPoint.name = "velocityPointTrail";
	}
	


	public virtual void Start () {
		speedFX.SetActive (false);
		snowPS = snowParticleSystem.forceOverLifetime;
	}

	public virtual void enabled (bool b) {
		enable = b;
	}
	
	/// <summary>
	/// Called every LateUpdate while fly is set. Xdecalage shrinks toward 0 at a rate scaled by
	/// deltaTime. Ydecalage moves a fixed 3 percent per call toward 0 or -2, depending on the
	/// target's height.
	/// </summary>
	public virtual void zoomCamera(){
		Xdecalage = Mathf.Lerp(Xdecalage, 0f, 3 * Time.deltaTime);
		if (target.position.y > 14){
			Ydecalage = Mathf.Lerp(Ydecalage, 0f, 0.03f);
		}	
		else{
			Ydecalage = Mathf.Lerp(Ydecalage, -2f, 0.03f);
		}
		float camSize =  GetComponent<Camera>().orthographicSize;
		// The size target is a third of the target's height, clamped to 4.5..6. For example, y 15
		// gives 5, y 30 gives 6 and y 9 gives 4.5.
		float fTemp = target.position.y/3f;
		if (fTemp > 6f){
			fTemp = 6f;
		} else if (fTemp < 4.5f){
			fTemp = 4.5f;
		}
		camSize = Mathf.Lerp(camSize, fTemp, 0.9f * Time.deltaTime);
		GetComponent<Camera>().orthographicSize = camSize;
	}
	
	
	public virtual void isFlying (bool b) {
		fly = b;
	}
	
	public virtual void LateUpdate () {
		float wantedRotationAngle = 0;
		// Early out if we don't have a target
		
		if (!target || !enable)
			return;
	
		// Speed is tripled and rounded. A speed of 100 gives 300, which is the level that shows
		// the speed effect below.
		float fVelocityPoint =  Mathf.Round(target.GetComponent<Rigidbody>().velocity.magnitude * 3f);
		// The snow is pushed against the target's horizontal motion, scaled by speedPS.
		snowPS.x = -target.GetComponent<Rigidbody>().velocity.x * speedPS;

		if (!thirdPerson) {
			wantedRotationAngle = target.eulerAngles.y;
		} else {
			wantedRotationAngle = 90;
		}
	
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.localPosition.y;
		
		// Damp the rotation around the y-axis	
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		
		
		if (fly){
			zoomCamera();
		}
		
		speedFX.transform.SetPositionX(target.transform.position.x); 
		speedFX.transform.SetPositionY(target.transform.position.y); 
		
		speedFX.transform.eulerAngles = overSpeedEffect.transform.eulerAngles;
		
		if (fVelocityPoint >= 300f && !fxVisible){
			speedFX.SetActive(true);
			Hashtable hash = new Hashtable();
			hash.Add("from", 0);
			hash.Add("to", 0.2f);
			hash.Add("time", 0.3f);
			hash.Add("onupdate", "updateAlpha");
			iTween.ValueTo(gameObject, hash);
			fxVisible = true;
		} else if (fVelocityPoint < 300f && fxVisible) {
			Hashtable hash = new Hashtable();
			hash.Add("from", 0.2f);
			hash.Add("to", 0);
			hash.Add("time", 0.3f);
			hash.Add("onupdate", "updateAlpha");
			iTween.ValueTo(gameObject, hash);
			fxVisible = false;
			// The fade-out lasts 0.3 s, so the object is disabled after 0.4 s, once the alpha has
			// reached 0.
			StartCoroutine(yieldAndDisable(0.4f));
		}
		
		if (!thirdPerson) {
			
			transform.SetEulerAngleY(0f);
			transform.SetEulerAngleX(0f);
			
			transform.SetLocalPositionX(target.position.x + Xdecalage);
			
			// The height only updates while the camera is above 2 and the target is below 1000. If
			// the result would be 2 or less, 2.001 is used instead. For example, target y 1 with
			// Ydecalage 0.5 gives 1.5, so the camera goes to 2.001 and the next frame's above-2
			// check still passes.
			if (transform.localPosition.y > 2){
				if (target.position.y < 1000f){
					if (target.position.y + Ydecalage <= 2){
						transform.SetLocalPositionY(2.001f);
					} else {
						transform.SetLocalPositionY(target.position.y + Ydecalage);
					}
				}
			}
		} else{
			transform.localPosition = target.position;
			transform.SetLocalPositionZ(target.position.z);
			transform.SetLocalPositionY(target.position.y + 2f);
			transform.SetEulerAngleY(90f);
			
			
			// With distance 10 the camera sits at local x -12, and LookAt then turns it toward the
			// target.
			transform.SetLocalPositionX((distance * -1.2f));
			transform.LookAt(target);
		}
	}
	
	public virtual IEnumerator yieldAndDisable (float t){
		yield return new WaitForSeconds (t);
		speedFX.SetActive(false);
	}

	public virtual void updateAlpha (float val) {
		Color finalColor = new Color (1, 1, 1, val);
		fx1.SendMessage ("fade", finalColor.a);
		fx2.SendMessage ("fade", finalColor.a);
		fx3.SendMessage ("fade", finalColor.a);
	}
}
