/*
 * Switches one vehicle among driving, flying and boat modes by turning its components, colliders
 * and rigidbody physics on or off and showing the matching control panels. Each public mode method
 * sets the whole preset on its own. fly and carr also start a wing animation that Update plays
 * frame by frame using the shared speed field and two flags. checkboat allows boat mode only
 * within a band of this object's local height, and otherwise shows one of two warning objects for
 * 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class pcar1 : MonoBehaviour {
	
	public GameObject car;
	public GameObject controlls;
	public GameObject carcontrols;
	public GameObject boatcontrolls;
	public GameObject joystick;
	public GameObject particles;
	public GameObject baottext;
	public GameObject boattext2;
	public GameObject wing;
	public GameObject wing2;
	/// <summary>
	/// Amount the wing's x scale changes this frame; it starts at 0 and grows by 0.00008 each
	/// animated frame, so the motion speeds up.
	/// </summary>
	public float speed = 0f;
	bool wingUnfolding = false;
	bool wingFolding = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log(wing.transform.localScale.x);
		// Unfolding from 0 adds 0.00008, then 0.00016, and so on, so after n frames x is
		// 0.00008·n(n+1)/2 and passes 1.5 after 194 frames.
		if(wingUnfolding){
			speed+=0.00008f;
			wing.transform.localScale = new Vector3(wing.transform.localScale.x+speed,wing.transform.localScale.y,wing.transform.localScale.z);
		}
			
		// Fold: shrinks x scale, with speed growing the same way from 0, until it reaches 0 or below.
		if(wingFolding){
			speed+=0.00008f;
			wing.transform.localScale = new Vector3(wing.transform.localScale.x-speed,wing.transform.localScale.y,wing.transform.localScale.z);
		}
		// The limits are tested after the step, so x can overshoot 1.5 or drop below 0 by up to
		// one step before the flag clears.
		if(wing.transform.localScale.x>=1.5f)
			wingUnfolding = false;
		if(wing.transform.localScale.x<=0)
			wingFolding = false;

	}
	public void carr(){
		wing2.SetActive(false);
		wingFolding = true;
		speed = 0;
		// Folding starts from width 1 and, with the same acceleration, reaches 0 after 158 frames.
		wing.transform.localScale = new Vector3(1,wing.transform.localScale.y,wing.transform.localScale.z);
		car.GetComponent<VehicleControl>().enabled = true;
		car.GetComponent<VehicleDamage>().enabled = true;
		car.GetComponent<BoatController>().enabled = false;
		car.GetComponent<CapsuleCollider>().enabled = false;
		car.GetComponent<BoxCollider>().enabled = true;
		car.GetComponent<maxi>().enabled = false;
		car.GetComponent<RotateArrow>().enabled = true;
		car.GetComponent<Controlshorizontal>().enabled = false;
		car.GetComponent<Controlsvertical>().enabled = false;
		car.GetComponent<Controlljoystick>().enabled = false;
		car.rigidbody.useGravity = true;
		car.rigidbody.isKinematic = false;
		controlls.SetActive(true);
		carcontrols.SetActive(true);
		boatcontrolls.SetActive(false);
		joystick.SetActive(false);
		particles.SetActive(false);

		
	}
	public void fly(){
		wing2.SetActive(false);
		wingUnfolding = true;
		speed = 0;
		wing.transform.localScale = new Vector3(0,wing.transform.localScale.y,wing.transform.localScale.z);
		car.GetComponent<VehicleControl>().enabled = false;
		car.GetComponent<VehicleDamage>().enabled = false;
		car.GetComponent<BoatController>().enabled = false;
		car.GetComponent<CapsuleCollider>().enabled = false;
		car.GetComponent<BoxCollider>().enabled = true;
		car.GetComponent<Controlljoystick>().enabled = true;
		car.GetComponent<Controlshorizontal>().enabled = false;
		car.GetComponent<Controlsvertical>().enabled = false;
		car.GetComponent<maxi>().enabled = false;
		// Kinematic and without gravity, so the physics engine no longer moves the body; only
		// direct transform changes do.
		car.rigidbody.useGravity = false;
		car.rigidbody.isKinematic = true;
		wing.SetActive(true);

		controlls.SetActive(true);
		carcontrols.SetActive(false);
		boatcontrolls.SetActive(false);
		joystick.SetActive(true);

		particles.SetActive(false);
	}
	public void boat(){
		wing2.SetActive(true);
		car.GetComponent<VehicleControl>().enabled = false;
		car.GetComponent<VehicleDamage>().enabled = false;
		wing.SetActive(false);
		
		car.GetComponent<BoatController>().enabled = true;
		car.GetComponent<CapsuleCollider>().enabled = true;
		car.GetComponent<maxi>().enabled = true;
		car.GetComponent<BoxCollider>().enabled = false;
		car.GetComponent<Controlljoystick>().enabled = false;
		car.GetComponent<Controlshorizontal>().enabled = true;
		car.GetComponent<Controlsvertical>().enabled = true;
		car.GetComponent<RotateArrow>().enabled = false;
		
		car.rigidbody.useGravity = true;
		car.rigidbody.isKinematic = false;


		controlls.SetActive(true);
		carcontrols.SetActive(false);
		boatcontrolls.SetActive(true);
		joystick.SetActive(false);
		
		particles.SetActive(true);

	}
	public void checkboat(){
		// The cast truncates toward zero, so y=17.9 becomes 17 and passes, while y=-6.5 becomes -6
		// and fails the strict lower bound.
		if((int)transform.localPosition.y<18 && (int)transform.localPosition.y>-6)
			boat();
		else
			StartCoroutine("firstdelay");


	}
	/// <summary>
	/// Re-tests the same bounds to pick which message to show; the message object is shown, the
	/// coroutine waits 1.5 seconds, then hides it.
	/// </summary>
	IEnumerator firstdelay(){
		if((int)transform.localPosition.y>=18){
			baottext.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			baottext.SetActive(false);
		}
		else if((int)transform.localPosition.y<=-6){
			boattext2.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			boattext2.SetActive(false);
		}
	}



}
