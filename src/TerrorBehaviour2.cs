/*
 * Controls an enemy that turns between hiding and attacking the target once the game starts.
 * Update starts the first behaviour, then starts HideEnemy or AttackPlayer whenever moveFlag is
 * raised, choosing by toHide. doCommand flips toHide and raises moveFlag, so the two coroutines
 * take turns. AttackPlayer faces the target and fires ShotAction at intervals while within
 * shotRange; a raycast hit lowers GameManager.PlayerHealth. Other scripts pause, hit or kill the
 * enemy through SetPauseAnimation, HittedAction and DeadAction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TerrorBehaviour2 : MonoBehaviour
{
	private bool  isFirstTime ;

	public int enemyLevel;
	private State currentState;
	
	private int currentPathType;
	private int currentPathNo;
	private int currentcommandno;
	
	private Transform[] waypoints;
	private int waypointId;
	private bool moveFlag;
	
	public string IdleactName;
	public Transform HidePoint;
	public Transform AttackPoint;
	
	private float tmpMoveSpeed;
	private float pauseT;
	private bool pauseFlag;
	private float  setPauseTime;
	
	public bool autoattackplayerflag;
	private enum State
	{
		Idlle = 0,
		Runawayable = 1,
		Hidable =2,
		Agressive =3,
	}

	private bool toHide = true;
	
	public GameObject bullet;
	public Transform shotPos;
	public AudioSource shotAudio;
	
	public Transform target;
	
	private bool startaction;
	
	private bool shotFlag;
	private bool inRange;
	private bool shotFirstTime;
	private bool idleFirstTime;
	
	public string shootStyle = "ShootForward";
	public float rotationSpeed = 5;
	public float moveSpeed = 2;
	public float rotInterpolation = 10;
	public float shotRange = 100;
	public float shotDelay = 0.5f;
	public float shootAccuracy = 1.5f;
	
	private bool isHideEnabled;
	private CharacterController characterCtrl;
	private Transform myTransform;
	
	public Slider slider;
	public GameObject blood;

	private Vector3 direction;
	private Vector3 forward;
	private float speedModifier;

	void Start()
	{
		currentState = State.Idlle;
		if(autoattackplayerflag)
		{
			autoattackplayerflag = false;
		}
		
		characterCtrl = GetComponent<CharacterController>();
		myTransform = transform;			
		
		// The death clips play ten times faster than recorded.
		animation["SlowmotionDieShooting"].speed = 10;
		animation["SlowmotionDieSitting"].speed = 10;
		animation["SlowmotionDieStanding"].speed = 10;
		animation["SlowmotionDieWalking"].speed = 10;
		isFirstTime= true;
		isHideEnabled = true;
		
	}
	public void setAttack()
	{
			
		autoattackplayerflag = true;

       }
	 

    void IdleAction(string IdleactName)
    {
        animation.CrossFade(IdleactName);
        waypointId = 0;
		print(currentPathNo + ":" + currentPathType);
		StartCoroutine(CheckingAction());
    }
	
	/// <summary>
	/// After 8 seconds this raises moveFlag, so Update starts the hide or attack coroutine chosen
	/// by toHide, and advances currentPathType, which getcurPathtype reports.
	/// </summary>
	IEnumerator CheckingAction()
	{
	    yield return new WaitForSeconds(8);
	    moveFlag = true;
		currentPathType++;
	}
	
	public int getCurcommandNO()
	{
		return currentcommandno;
	}
	
	public int getCurpathNO()
	{
		return currentPathNo;
	}
	
	public void SetPauseAnimation(float pauseTime)
	{     
		// A pause that is still running keeps the speed it saved.
		if(!pauseFlag)
			tmpMoveSpeed = moveSpeed;
	 	pauseT = pauseTime;
       	pauseFlag = true;
       	setPauseTime = Time.time;
		animation.enabled = false;
		moveSpeed = 0;
        }


	void Update()
	{
		// isFirstTime limits this block to the first frame after isGameStart becomes true. toHide
		// starts true, so doCommand(0) flips it to false and level 2+ enemies also attack first;
		// level 0 or 1 enemies attack at once and never switch to hiding.
		if(GameManager.Instance.isGameStart && isFirstTime )
		{
			if(enemyLevel > 1)
			doCommand(0);
			else
			{
				StartCoroutine("AttackPlayer");
				
			}
			isFirstTime = false;	
			
		}
		// Ends a pause once pauseT seconds have passed since setPauseTime, restoring the animation
		// and the speed saved when the pause began.
		if( pauseFlag && Time.time - setPauseTime > pauseT )
		{
			pauseFlag = false;
			animation.enabled = true;
			moveSpeed = tmpMoveSpeed;
		}
		
		if( moveFlag)
		{
			if(toHide)
			{
				StartCoroutine("HideEnemy");
			
			}
			else
			{
				StartCoroutine("AttackPlayer");
				
			}
			// Cleared at once so each raise starts only one coroutine; clearing shotFirstTime
			// makes the next attack replay the shoot animation when it first finds the target in
			// range.
			moveFlag = false;	
			shotFirstTime = false;
			
		}
	}
	
	IEnumerator ShotAnimChange()
	{
		animation.CrossFade(shootStyle);
		yield return new WaitForSeconds(0.5f);
	
	}
	IEnumerator IdleAnimChange()
	{
		animation.CrossFade("LookAround2");
		yield return new WaitForEndOfFrame();
	}
	
	IEnumerator ShotAction()
	{
		Vector3 tmpPos;
		
		shotAudio.Play();
	
		// The aim point is offset from the target by a random point inside a sphere of radius
		// shootAccuracy (1.5 by default), so shots scatter.
		tmpPos = target.position + Random.insideUnitSphere * shootAccuracy;
		
		GameObject enemyBullet = (GameObject)Instantiate(bullet, shotPos.position, Quaternion.LookRotation(tmpPos - shotPos.position));


		RaycastHit hit;

		// Damage in this method comes only from this raycast, cast along the same direction as the
		// spawned bullet.
		if (Physics.Raycast (shotPos.position, (tmpPos - shotPos.position).normalized, out hit, shotRange) )
		{
			// While isAttackPos is set, a hit on the Player within shotRange takes 5 health.
			if(GameManager.Instance.isAttackPos){
				
				if(hit.collider.name == "Player")
				{
				   Debug.Log("Player Hitted !");
				   
					GameManager.Instance.PlayerHealth = GameManager.Instance.PlayerHealth - 5;
				
					   StartCoroutine(showBlood());
				}
			}	
	        
	   }
	
		// shotFlag clears after a random 0.5 to 2.5 s (shotDelay to shotDelay + 2 at the default
		// 0.5), and AttackPlayer fires no new shot before that.
		yield return new WaitForSeconds(Random.Range(shotDelay, shotDelay + 2));
       	shotFlag = false;
  	}
	
	IEnumerator HideEnemy()
	{
		 int ran = Random.Range(2,5);
		 animation.CrossFade("IdleFishing");
		 // Holds the fishing idle for 4 seconds; doCommand(0) then flips toHide to false and
		 // raises moveFlag, so Update starts the attack.
		 yield return new WaitForSeconds(4);
  		 doCommand(0);  	
	}
	
	IEnumerator AttackPlayer()
	{
		
		Vector3 moveDirection;
		// Reset at the start of each attack phase, so the shot limit below counts only this
		// phase's shots.
		shootcount = 0;
		
		// Loops once per physics step while a target exists; a null target ends the attack.
		while(target != null)
		{
			// The look point takes the enemy's own height, so the enemy turns only about the
			// vertical axis.
			Vector3 vt = new Vector3(target.position.x, myTransform.position.y, target.position.z);
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
			Quaternion.LookRotation(vt - myTransform.position), rotInterpolation * Time.deltaTime);
			distance=Vector3.Distance(target.position,myTransform.position);
			
			if(distance<shotRange)
			{
				// shotFirstTime and idleFirstTime make each animation change happen once on
				// entering or leaving range, not on every step.
				if(!shotFirstTime)
				{
					StartCoroutine(ShotAnimChange());
				    shotFirstTime = true;
				}

			    inRange = true;
				idleFirstTime = false;
			}
			else
			{
				if(!idleFirstTime)
				{
					StartCoroutine(IdleAnimChange());
					 idleFirstTime = true;	
				}
				
				shotFirstTime = false;
				inRange = false;
			}
			
			if(inRange)
			{
				// shotFlag stays true until ShotAction finishes its delay, so only one shot is
				// ever in progress.
				if(!shotFlag)
				{
					if(target)
					{
					shootcount ++;
					// Random.Range(4,6) returns 4 or 5 and is drawn again for each shot. The
					// switch to hiding therefore comes on the fifth shot half the time and
					// otherwise on the sixth.
					if(shootcount > Random.Range(4,6) && enemyLevel >1)
					{
						StopCoroutine("AttackPlayer");
						animation.CrossFade("ShootForward");
						Debug.Log("Bullets limit reached !");
						 doCommand(0);   		
						
					}
					StartCoroutine(ShotAction());
				    shotFlag = true;
					}
				}
			}
			
		    
		    yield return new WaitForFixedUpdate();
		}
		
	}
	
	int cnt;
	float distance;
	int shootcount;
	
	public void doCommand(int command)
	{  
		// Command 4 starts a look-around, command 5 stops animation, movement and this script's
		// Update, and any other value toggles toHide and raises moveFlag.
		animation.Stop();
		if(command == 4){
			StartCoroutine(LookingAround());
		}
		else if (command == 5){
			animation.enabled = false;
			moveFlag = false;
			enabled = false; // disable this script
		}
		else
		{
			if(toHide)
			{
				toHide = false;
			}
			else
			{
				toHide = true;
			}
			Debug.Log("Move Flag "+moveFlag);
			moveFlag = true;
		}
	} 
	
	public void DeadAction()
	{     
		// Stopped here, before DeathAction starts, so the hide, attack and shot coroutines can no
		// longer change animation or speed while DeathAction itself runs on.
		StopAllCoroutines();
	 	StartCoroutine(DeathAction());
	}
	
	IEnumerator DeathAction()
	{
		moveFlag = false;
		
		// With the controller and every child collider off, raycasts and collisions no longer
		// register on the body.
		GetComponent<CharacterController>().enabled = false;
		foreach(Collider col in GetComponentsInChildren<Collider>())
		{ 
			col.enabled = false;
		}
		// The current pose is the last enabled clip with weight over 0.6. animName is shared with
		// HittedAction1, so if no clip qualifies it keeps its earlier value.
		foreach(AnimationState s in animation)
		{
			if(s.enabled && s.weight > 0.6f)
			{
				animName = s.name;
			}
		}
		// The death clip is chosen by pose group: sitting, moving, shooting, or standing for
		// anything else.
		if(animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly" )
		{
			animation.CrossFade("SlowmotionDieSitting");
		}
		
		else if(animName == "Run" || animName == "Run2" ||animName == "InjuryRun" || animName == "Walking" || animName == "Walking2" )
		{
			animation.CrossFade("SlowmotionDieWalking");
		}
		
		else if(animName == "ShootStand" || animName == "HittedShootPos" || animName == "ShootForward" )
		{
			animation.CrossFade("SlowmotionDieShooting");
		}
		
		else
		{
			animation.CrossFade("SlowmotionDieStanding");
		}
		
		
		// Waits the standing death clip's length minus 0.3 s, whichever clip was chosen, then
		// freezes the animation and disables this script.
		yield return new WaitForSeconds(animation.GetClip("SlowmotionDieStanding").length - 0.3f);
		animation.enabled = false;
		enabled = false;    
	}
	
	public void HittedAction()
	{     
	 	StartCoroutine(HittedAction1());
	}
	
	string animName;
	float moveSpd;
	
	IEnumerator HittedAction1()
	{
		foreach(AnimationState s in animation)
		{
			if(s.enabled && s.weight > 0.6f)
			{
				animName = s.name;
			}
		}
		// Saves the speed before the hit zeroes it; the check after the reaction uses this saved
		// value.
		moveSpd = moveSpeed;

		if(animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly" )
		{
			animation.CrossFade("HittedSitdown");
			moveSpeed = 0;
		}
		
		else if(animName == "ShootStand" || animName == "ShootPos" || animName == "ShootForward" )
		{
			// Random.Range(1,3) returns 1 or 2, so the two shooting-pose reactions have even odds.
			if(Random.Range(1,3) == 1)
				animation.CrossFade("HittedShootPos");
			else
				animation.CrossFade("HittedStand");
				
			moveSpeed = 0;
		}
		else
		{
			animation.CrossFade("HittedStand");
			moveSpeed = 0;
		}
		
		
		// Waits the HittedShootPos clip's length minus 0.1 s, whichever reaction clip was played.
		yield return new WaitForSeconds(animation.GetClip("HittedShootPos").length - 0.1f);
		// A running pose or a non-zero saved speed resumes as InjuryRun at speed 2. The else
		// branch is reached only when the saved speed was already 0, so leaving moveSpeed at 0
		// there restores it.
		if(animName == "Run" || animName == "Run2" ||animName == "Walking" || animName == "Walking2" || animName == "InjuryRun" || moveSpd != 0)
		{
			animation.CrossFade("InjuryRun");
			moveSpeed = 2;
		}
		else
		{
			animation.CrossFade(animName);
		}
	}
	
	public int getcurPathtype()
	{
		return currentPathType;
	}
	

	IEnumerator LookingAround()
	{
		yield return new WaitForSeconds(0.2f);
		moveFlag = false; 
		// Random.Range(0,4) returns 0 to 3; both 1 and 2 choose SitdownLookAround, so it plays
		// half the time.
		int idxx = Random.Range(0,4);
		if(idxx == 0)
		{
			animation.CrossFade("LookAround2");
		}
		else if(idxx == 1)
		{
			animation.CrossFade("SitdownLookAround");
		}
		else if(idxx == 2)
		{
			animation.CrossFade("SitdownLookAround");
		}
		else 
		{
			animation.CrossFade("IdleSitdownOnce");
		}
	
		yield return new WaitForSeconds(Random.Range(2f,3f));
   
	}
	
	
	 IEnumerator showBlood()
	 {
	 	blood.SetActive(true);
	 
	 	// ShotAction subtracts health before starting this, so the slider shows the reduced value
	 	// while the blood effect shows for 0.5 s.
	 	slider.value = GameManager.Instance.PlayerHealth;
	 	yield return new WaitForSeconds(0.5f);
	          blood.SetActive(false);
	          yield return new WaitForSeconds(0.5f);
	          
	 	  
	 }
	

}
