/*
 * Chases and strikes the Rigidbody held in enemy, and also pushes that body with arrow-key forces.
 * Each frame, Update runs ts and skfol before it polls the keys. skfol and shoot share skattacked:
 * once it is true (from the C key, skttack or a confirmed hit), the chase and attack branch no
 * longer runs. attst and attackcount are static, so every instance shares one value.
 */
using UnityEngine;

public class enemyatt : MonoBehaviour
{
	public Animator ani;
	public CharacterController cc;
	public Rigidbody enemy;
	public ParticleSystem ps;
	bool walk;
	bool skattacked;
	public GameObject look;
	public rayct rct;
	public enmove enm;
	public Transform skraypos;
	enjoy enj;
	public Joystick js;
	RaycastHit hit;
	public UnityEngine.AI.NavMeshAgent nmesh;
	public Transform obs;
	public AudioClip shsound;
	public AudioClip swordsound;
	public static bool restart=false;
	public static bool attst;
	public static int attackcount;
	public float speed = 2f;
	public float enemyforce = 2f;
	public float skraydis = 10f;
	public static bool shootprg;
	public bool attackani;
	void Start ()
	{
		// The helper components are read from the enemy body, not from this object, so that body
		// must carry rayct, enmove and enjoy.
		rct = enemy.GetComponent<rayct>();
		enm = enemy.GetComponent<enmove>();
		enj = enemy.GetComponent<enjoy>();
		nmesh=GetComponent<UnityEngine.AI.NavMeshAgent>();
		// Because attackcount is static, each instance's Start resets the shared count to zero.
		attackcount=0;
	}
	public void psoff()
	{
		ps.Stop();
	}
	void OnCollisionEnter(Collision col)
	{
	}
	// Update is called once per frame
	void Update ()
	{
		ts ();
		skfol ();

		// Forward movement.
		if (Input.GetKey (KeyCode.UpArrow)) {
			enemy.AddForce(Vector3.forward * Time.deltaTime*enemyforce);
		}
		if (Input.GetKeyUp (KeyCode.UpArrow)) {
			// Setting a freeze and then None in the same frame leaves the constraints at None when
			// the frame ends.
			enemy.constraints = RigidbodyConstraints.FreezePositionZ;
			enemy.constraints = RigidbodyConstraints.None;
		}
		//Bullet shoot.
		if (Input.GetKeyUp (KeyCode.KeypadEnter)) {
			shoot();
		}
		// Sk attacked.
		if (Input.GetKeyUp (KeyCode.C)) {
			skattacked = true;
		}
		// 2nd movement backward.
		if (Input.GetKeyUp (KeyCode.DownArrow)) {
			enemy.constraints = RigidbodyConstraints.FreezePositionZ;
			enemy.constraints = RigidbodyConstraints.None;
		}
		// Movement RIGHT.
		if (Input.GetKey (KeyCode.RightArrow)) {
			enemy.AddForce(Vector3.right * Time.deltaTime*enemyforce);
		}
		
		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			enemy.constraints = RigidbodyConstraints.FreezePositionX;
			enemy.constraints = RigidbodyConstraints.None;
		}
		//LEFT
		if (Input.GetKey (KeyCode.LeftArrow)) {
			enemy.AddForce(Vector3.right * Time.deltaTime*-enemyforce);
		}
		
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			enemy.constraints = RigidbodyConstraints.FreezePositionX;
			enemy.constraints = RigidbodyConstraints.None;
		}
		// BACK
		if (Input.GetKey (KeyCode.DownArrow)) {
			enemy.AddForce(Vector3.forward * Time.deltaTime*-enemyforce);
		}
		
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.Quit();
		}
	}
	public void ts()
	{
		if (Input.GetKey (KeyCode.T)) {
			// Places this object at (-10, 0, 0) on every frame that T is held.
			transform.position = Vector3.right*-10;
		}
	}
	public void skfol()
	{
		if (skattacked==false) {
			// Runs the attack branch when cc and the enemy body are less than 19 world units
			// apart; once skattacked is true, neither branch runs.
			if ((cc.transform.position - enemy.position).magnitude < 19) {
				// The agent is turned off here, and the walk branch below does not turn it back
				// on.
				transform.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
				enm.enatt();
				// enjoy's enatt sets its flag, which stops joystick movement of the enemy body.
				enj.enatt();
				cc.transform.LookAt (look.transform.position);
				attst = true;
				ani.Play ("attack");
				attackani=true;
				AudioSource audio = GetComponent<AudioSource>();
				if( !audio.isPlaying )
					audio.PlayOneShot(swordsound);

				
			} else {
				ani.Play("walk");
				attst=false;
				// Out of range, the agent is pointed at the enemy body's current position on every
				// frame.
				nmesh.SetDestination(enemy.position);
			}
		}
	}
	public bool skattstate()
	{
		return skattacked;
	}
	public bool skttack(){
		skattacked=true;
		return skattacked;
	}
	public void updir()
	{
		enemy.AddForce(Vector3.forward * Time.deltaTime*enemyforce);
	}
	public void upres()
	{
		enemy.constraints = RigidbodyConstraints.FreezePositionZ;
		enemy.constraints = RigidbodyConstraints.None;
	}
	public  bool restartst()
	{
		return restart;
	}
	public void shoot()
	{
		if (attst==false) {
			ps.Play();
			rct.shoot();
			// Invoke finds psoff by name, so renaming that method stops the particles from being
			// turned off after one second.
			Invoke("psoff",1);
			AudioSource audio = enemy.GetComponent<AudioSource>();
			if( !audio.isPlaying )
				audio.PlayOneShot(shsound);	
			if(rct.targetaimed)
			{
				print(rct.target());
				// A kill happens only when the ray's target name equals this object's name;
				// setting skattacked then stops skfol from chasing.
				if(rct.target()==transform.name){
					transform.GetComponent<CharacterController>().enabled=false;
					transform.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
					skattacked=true;
					print("killing sk-------------------------------------------------------");
					rct.shoot();
					ani.Play("dead");
				}
			}
		}
	}
	public bool attackstate()
	{
		return attst;
	}
	public bool attackanist()
	{
		return attackani;
	}
	public void attackcountplus()
	{
		attackcount++;
	}
	public bool attackcountzero()
	{
		attackcount=0;
		return true;
	}
}
