/*
 * Plays a rocket sound, then copies a rigidbody projectile at the muzzle point and launches it
 * forward at a set speed.
 */
using UnityEngine;

public class Rocketbombing : MonoBehaviour {

public Rigidbody bullet;
public Transform  muzzlePoint;
public AudioClip rocketsound;


public AudioSource player; 
public float speed = 10f;

void Start () {

}

void Update () {

}

public void onfirerocket(){
player.PlayOneShot(rocketsound);
	Rigidbody clone;
	clone = Instantiate(bullet, muzzlePoint.position, muzzlePoint.rotation) as Rigidbody;
	// Default speed 10 with forward (0,0,1) gives velocity (0,0,10).
	clone.velocity = muzzlePoint.forward * speed;
}
}
