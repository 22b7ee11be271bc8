/*
 * Lets arrow keys push the enemy rigidbody while sk chases it, and lets a shot stop the chase.
 * Keypad Enter plays a one-second particle burst and, if rct reports its target aimed, sets
 * skattacked and plays "dead". Until then, Update turns sk toward enemy and walks it closer.
 */
using UnityEngine;
using UnityEngine.UI;

public class rigidatt : MonoBehaviour {

public Animator ani; 
public Rigidbody sk;
public rayct rct;
public Rigidbody enemy;

public ParticleSystem ps;

public float speed=2f;
public float enemyforce=2f;

bool walk=false;

bool skattacked=false;
// Use this for initialization
void Start () {
ani.Play ("idle");

			// Overrides any inspector value with the rayct found on enemy.
			rct= enemy.GetComponent<rayct> ();
}

public void psoff(){

ps.Stop();
}

// Update is called once per frame
void Update () {

	
		if (Input.GetKey (KeyCode.UpArrow)) {
			
			enemy.AddForce(Vector3.forward * Time.deltaTime * -enemyforce);
			
		}
		
		if (Input.GetKey (KeyCode.RightArrow)) {
			
			enemy.AddForce(Vector3.right * Time.deltaTime * -enemyforce);
		}
		
		if (Input.GetKeyUp (KeyCode.KeypadEnter)) {
			ps.Play();
			// Invoke finds psoff by name, so renaming it leaves the burst running.
			Invoke("psoff",1f);
			
			if(rct.targetaimed==true){
				
				skattacked = true;
				print("killing sk-------------------------------------------------------");
				ani.Play("dead");
			}
		}
		if (Input.GetKeyUp (KeyCode.C)) {


			skattacked = true;
		}
		
		if (Input.GetKeyUp (KeyCode.RightArrow)) {
		enemy.constraints = RigidbodyConstraints.FreezeAll;
		enemy.constraints = RigidbodyConstraints.None;
		}
		
		
		if (Input.GetKey (KeyCode.LeftArrow)) {
			
			enemy.AddForce(Vector3.right * Time.deltaTime* enemyforce);
			
		}
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			enemy.constraints = RigidbodyConstraints.FreezeAll;
			enemy.constraints = RigidbodyConstraints.None;
		}

		if (Input.GetKey (KeyCode.DownArrow)) {
			
			enemy.AddForce(Vector3.forward * Time.deltaTime * enemyforce);
			
		}

		if (Input.GetKeyUp (KeyCode.Escape)) {

			Application.Quit();
		}


		if(skattacked==false){
		
		sk.transform.LookAt(enemy.position);
		// sk stops within 3 units; from 5 units away it steps speed times frame time forward.
		if((sk.transform.position-enemy.position).magnitude>3f){
			
			sk.transform.position+=  sk.transform.forward*speed*Time.deltaTime;
			if(skattacked==false){
			ani.Play("walk");
			}
		}
		}
	
}

public bool skttack(){
	// Nothing in this class resets the flag, so sk stops chasing for good.
	skattacked=true;
	return skattacked;
}

}
