/*
 * Drives an enemy character that, once the game starts, either runs along one of three waypoint
 * paths or stands and shoots at a target. Update picks the first behaviour once and steps the
 * character toward waypoints while moveFlag is set. Reaching a waypoint starts the AttackPlayer
 * coroutine, which turns toward the target and fires ShotAction at intervals; higher-level enemies
 * go back to doCommand(0) after a few shots. Shared fields such as moveFlag, shotFlag, moveSpeed
 * and animName link these coroutines, and pause, hit and death calls break into them. Hits lower
 * the player's health in GameManager and flash a blood overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TerrorBehaviour1 : MonoBehaviour { //NPC뿐만 아니라 적군인 Orc도 2가지 상태동작가능.
	
	/// <summary>
	/// Set in Start and cleared after the first Update in which the game has started, so the
	/// opening behaviour is chosen once.
	/// </summary>
	private bool isFirstTime;
	bool isHide;
	public int enemyLevel;
	//NPC와 관련된 사항
	private enum State { Idlle, Runawayable, Hidable, Agressive };
	private State currentState = State.Idlle; //기본이 Idle상태
	/// <summary>
	/// Incremented by CheckingAction and read through getcurPathtype.
	/// </summary>
	private int currentPathType = 0; //PathType0:PathType1:PathType2sfhl 을 의미
	private int currentPathNo = 0;
	int currentcommandno=0;
	/// <summary>
	/// Points to one of the three attackwaypoints arrays chosen by SetWaypoints; waypointId indexes
	/// it and is reset to 0 by doCommand and IdleAction.
	/// </summary>
	Transform[] waypoints;
	int waypointId = 0;
	bool moveFlag;
	
	public string shootStyle = "ShootForward";
	public float rotationSpeed = 5.0f;
	public float moveSpeed = 2.0f;
	public float rotInterpolation = 10.0f;
	public float shotRange = 100.0f;
	public float shotDelay = 0.5f;
	public float shootAccuracy = 1.5f;
	public string IdleactName;
	public Transform[] attackwaypoints1;
	public Transform[] attackwaypoints2;
	public Transform[] attackwaypoints3;
	
	/// <summary>
	/// Pause state: tmpMoveSpeed holds the speed before the pause, setPauseTime the Time.time it
	/// began and pauseT its length. A 2 s pause set at 10 s ends on the first frame after 12 s.
	/// </summary>
	float tmpMoveSpeed;
	float pauseT;
	bool pauseFlag;
	float setPauseTime;
	
	//적군 공격관련사항
	public bool autoattackplayerflag=false;
	//적군을 총을 Shooting했을때
	//자동으로 총생성해서 발사하는 코드.
	public GameObject bullet; //BulletP 가 들어감.
	public Transform shotPos; //shotPos2,shotPos3,shotPos4 를 변수명 shotPos1라고 바꾸어서 나머지 3개에 삽입.
	public AudioSource shotAudio;
	public Transform target;
	bool startaction = false;
	/// <summary>
	/// True from a shot until ShotAction's random delay ends; AttackPlayer starts a shot only while
	/// it is false.
	/// </summary>
	bool shotFlag;
	bool inRange;
	/// <summary>
	/// These two flags make the shooting and idle animations start once, on entering or leaving
	/// range, rather than on every pass of the loop.
	/// </summary>
	bool shotFirstTime = false;
	bool idleFirstTime = false;
	bool isHideEnabled = true;
	CharacterController characterCtrl;
	Transform myTransform;
	
	public Slider slider;
	public GameObject blood;
	
	Vector3 direction;
	Vector3 forward;
	float speedModifier;
	int cnt;
	float distance;
	
	//Use this for initialization
	void Start () {
		//Idle
		currentState = State.Idlle;
		//적군
		if(autoattackplayerflag == true){
			// An inspector value is cleared at start; setAttack sets it again.
			autoattackplayerflag = false;
		}
		characterCtrl = GetComponent<CharacterController>();
		myTransform = transform;
		
		// The four death clips play at ten times normal speed.
		animation["SlowmotionDieShooting"].speed = 10;
		animation["SlowmotionDieSitting"].speed = 10;
		animation["SlowmotionDieStanding"].speed = 10;
		animation["SlowmotionDieWalking"].speed = 10;
		
		isFirstTime = true;
		isHideEnabled = true;
		shotFirstTime = false;
	}	

	public void setAttack(){
		autoattackplayerflag=true;
	}

	/// <summary>
	/// Crossfades to the given clip and resets the waypoint index; eight seconds later
	/// CheckingAction sets moveFlag so Update starts moving.
	/// </summary>
	private void IdleAction(string IdleactName){
		
		animation.CrossFade(IdleactName);
		//NPC종류중 PathType0,PathType1,PathType2 가 있음.
		waypointId = 0;
		
		print(currentPathNo+":"+currentPathType);
		StartCoroutine(CheckingAction());
	}

	IEnumerator CheckingAction()
	{
		yield return new WaitForSeconds(8f);
		moveFlag = true;
		currentPathType++;


	}
	
	public int getCurcommandNO(){
		return currentcommandno;
	}
	
	public int getCurpathNO(){
		return currentPathNo;
	}
	
	public void SetPauseAnimation(float pauseTime) 
	{
		// moveSpeed is saved before zeroing so Update can restore it when the pause expires; a
		// pause that is still running keeps the speed it saved.
		if(!pauseFlag)
			tmpMoveSpeed = moveSpeed;
		pauseT = pauseTime;
		pauseFlag = true;
		
		setPauseTime = Time.time;
		animation.enabled= false;

		moveSpeed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Looks up the object named "control" every frame; once ShotAction has set its fireeee
		// flag, this enemy faces the target.
		if(GameObject.Find("control").GetComponent<checkfire>().fireeee){
			transform.LookAt(target);
		}

		if(GameManager.Instance.isGameStart && isFirstTime)
		{
			// Enemies above level 1 begin by moving along a random path; the others start shooting
			// at once.
			if(enemyLevel > 1)
			{
				doCommand(0);
			}
			else
			{
				//1개만 남은 상태에서는 기본인 Idle을 제외한 실제 Orc 동작을 함.
				StartCoroutine("AttackPlayer");
			}
			isFirstTime = false;
		}
		//적 Orc의 Pause동작
		if(pauseFlag){
			// When the pause length has passed, animation and the saved speed come back.
			if(Time.time - setPauseTime > pauseT){
				pauseFlag = false;
				animation.enabled = true;
				moveSpeed = tmpMoveSpeed;
			}
		}
		
		if(moveFlag == true)
		{
			// The Status hp picks the gait: below 100 gives the injured run at 2, otherwise Run2
			// at 3.
			if(GetComponent<Status>().hp <100)
			{
				animation.CrossFade("InjuryRun");
				moveSpeed = 2.0f;
			}
			else
			{
					animation.CrossFade("Run2");
					moveSpeed = 3.0f;
			}
			
			gameObject.transform.LookAt(waypoints[waypointId].transform);
			// Movement is along the local forward axis at a fixed 2 units per second; moveSpeed is
			// not used here.
			transform.Translate(0, 0, 2* Time.deltaTime);
			
			// Within 2 units of the waypoint, the index moves on, shotFirstTime is reset so the
			// shooting clip starts again, and the enemy stops and starts AttackPlayer.
			if(Vector3.Distance(waypoints[waypointId].position, myTransform.position) < 2.0f ) {
			
				waypointId++;
				shotFirstTime = false;
				StartCoroutine("AttackPlayer");
				moveFlag = false;
			}
		}
	}

	IEnumerator ShotAnimChange()
	{
		animation.Play("ShootForward");
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator IdleAnimChange()
	{
		animation.CrossFade("LookAround2");
		yield return new WaitForEndOfFrame();
	}
	
	IEnumerator ShotAction()
	{
		shotAudio.Play();
		GameObject.Find("control").GetComponent<checkfire>().fireeee = true;
		print("look");
		// The aim point is jittered by a random point inside a sphere of radius shootAccuracy, so
		// with 1.5 it lands up to 1.5 units off the target.
		Vector3 tmpPos = target.position + Random.insideUnitSphere * shootAccuracy;		
		// The bullet is spawned only as a visual; damage comes from the raycast below.
		GameObject enemyBullet = (GameObject) Instantiate(bullet, shotPos.position, Quaternion.LookRotation(tmpPos - shotPos.position));
		RaycastHit hit;
		//true를 반환하면 hit 매개변수의 altitude, distToGround, point, n멤버 변수를 갱신한다. , 적은 항상 플레이어를 Tracking하므로 그냥 대강 레이 쏨.
		if(Physics.Raycast(shotPos.position, (tmpPos - shotPos.position).normalized, out hit, shotRange) && GameManager.Instance.isAttackPos){
			if(hit.collider.name == "Player"){
				Debug.Log("Player Hitted !");
				// 5씩 까이는게 맘에 안들면 - 값 변경해주시면 됩니다
				GameManager.Instance.PlayerHealth -= 5;
				StartCoroutine(showBlood());
			}
		}
		// The gap between shots is random: with shotDelay 0.5 it falls between 0.5 and 2.5 s.
		yield return new WaitForSeconds(Random.Range(shotDelay, shotDelay + 2.0f));
		shotFlag = false;
	}

	int shootcount=0;
	
	IEnumerator AttackPlayer() {
		shootcount=0;
		
		while(target != null){
			
			// The target is flattened to this enemy's height so the turn is only around the
			// vertical axis.
			Vector3 vt = new Vector3(target.position.x, myTransform.position.y,target.position.z);
			// Each pass turns a fraction rotInterpolation * deltaTime of the way, e.g. 10 * 0.02 =
			// 0.2.
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(vt - myTransform.position), rotInterpolation * Time.deltaTime);
			
			distance = Vector3.Distance(target.position, myTransform.position);
			if(distance < shotRange){
				if(shotFirstTime == false){
					StartCoroutine(ShotAnimChange());
					shotFirstTime = true;
				}
				inRange = true;
				idleFirstTime = false;
			}
			else{
				if(idleFirstTime == false){
					StartCoroutine(IdleAnimChange());
					idleFirstTime = true;
				}
				shotFirstTime = false;
				inRange = false;
			}
			//Shot
			if(inRange){
				if(shotFlag == false){
					if(target)
					{
						shootcount++;
						// The integer Random.Range(4, 6) gives 4 or 5 and is rolled again at each
						// shot, so the limit is reached at the fifth or sixth shot.
						if (shootcount > Random.Range(4, 6) && enemyLevel > 1) //총을 여러 발 쏘면 Command0(이동 동작)으로 흘러가도록함. 	
						{
							// The current pass still runs on and starts this shot; the loop ends
							// at its next yield.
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
	
	/// <summary>
	/// Command 4 looks around on the spot, command 5 freezes the enemy, and any other value picks a
	/// random path and gait.
	/// </summary>
	public void doCommand(int command)
	{
		waypointId = 0;
		//HideEnemy는 2가지의 동작이 존재함.
		animation.Stop();
		
		if(command == 4)
		{
			//Command가 4이면 그냥 현재 Ork가 서 있는 상태에서 주위를 돌아서 관찰하는 Idle동작을 수행.
			StartCoroutine(LookingAround());
		}
		else if(command == 5)
		{
			animation.enabled = false;
			moveFlag = false;
			// Disabling the script stops Update, but coroutines that are already running go on.
			enabled = false;
		}
		else
		{
			int idx =Random.Range(0,3);// 0,1,2 Orc Move Random
			
			SetWaypoints(idx);
			
			// Values 0 to 7 of 0 to 9 give an 80% chance of running; injured enemies use InjuryRun
			// either way.
			if(Random.Range(0, 10) < 8)
			{
				//80%의 확률을 뛰는상태로 진행.
				if(GetComponent<Status>().hp <100)
				{
					animation.CrossFade("InjuryRun");
					moveSpeed = 2.0f;

				}
				else
				{
					animation.CrossFade("Run2");
					moveSpeed = 3.0f;
				}
			}
			else
			{
				//Walking
				if(GetComponent<Status>().hp <100)
				{
					animation.CrossFade("InjuryRun");
					moveSpeed = 2.0f;
				}
				else
				{
					animation.CrossFade("Walking2");
					moveSpeed = 1.5f;
				}
			}
			
			moveFlag = true;
		}
	}

	public void SetWaypoints(int pathNo)
	{
		// Values outside 0 to 2 keep the previous waypoint array.
		switch(pathNo)
		{		
			case 0:
			waypoints = attackwaypoints1;
			break;
			
			case 1:
			waypoints = attackwaypoints2;
			break;
			
			case 2:
			waypoints = attackwaypoints3;
			break;
			
			default:
			break;
		}
		
	}
	
	public void DeadAction()
	{
		// Stops attacking, shooting and hit coroutines so they cannot restart animations during
		// the death clip; stopped here, before DeathAction starts, so DeathAction itself runs on.
		StopAllCoroutines();
		StartCoroutine(DeathAction());
	}
	
	string animName;
	
	/// <summary>
	/// Turns off the controller and every child collider so the body no longer collides or is hit
	/// by rays, then picks a death clip matching the current pose.
	/// </summary>
	IEnumerator DeathAction()
	{
		moveFlag = false;
		
		// puts CharacterController off
		GetComponent<CharacterController>().enabled = false;
		
		// puts colliders off
		foreach(Collider col in GetComponentsInChildren<Collider>()) {
			col.enabled = false;
		}

		// Stops current animation
		foreach (AnimationState s in animation) {
			if(s.enabled && s.weight > 0.6f) {
				animName = s.name;
			}
		}
		
		yield return new WaitForSeconds(0.5f);

		if(animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly") {
			animation.CrossFade("SlowmotionDieSitting");
		}else if(animName == "Run" || animName == "Run2" || animName == "InjuryRun" || animName == "Walking" || animName == "Walking2") {
			animation.CrossFade("SlowmotionDieWalking");
		}else if(animName == "ShootStand" || animName == "HittedShootPos" || animName == "ShootForward") {
			animation.CrossFade("SlowmotionDieShooting");
		}else {
			animation.CrossFade("SlowmotionDieStanding");
		}

		// The wait uses the standing death clip's length whichever clip was played.
		yield return new WaitForSeconds(animation.GetClip("SlowmotionDieStanding").length - 0.3f);
		animation.enabled = false;
		
		// disable this script
		enabled = false;
	}

	public void HittedAction()
	{
		StartCoroutine(HittedAction1());
	}

	float moveSpd;

	/// <summary>
	/// Records the dominant clip and speed, plays a hit reaction with movement stopped, then
	/// resumes.
	/// </summary>
	IEnumerator HittedAction1()
	{
		// get current action to know what kind of hitted action to play
		foreach (AnimationState s in animation) {
			if(s.enabled && s.weight > 0.6f) {
				animName = s.name;
			}
		}

		moveSpd = moveSpeed;

		if(animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly") {
			animation.CrossFade("HittedSitdown");
			moveSpeed = 0f;
		}else if(animName == "ShootStand" || animName == "ShootPos" || animName == "ShootForward") {
			// Random.Range(1, 3) gives 1 or 2, an even chance of each hit clip.
			if(Random.Range(1, 3) == 1) {
				animation.CrossFade("HittedShootPos");
			}else {
				animation.CrossFade("HittedStand");
			}
			moveSpeed = 0f;
		}else {
			animation.CrossFade("HittedStand");
			moveSpeed = 0f;
		}

		yield return new WaitForSeconds(animation.GetClip("HittedShootPos").length - 0.1f);
		
		// Keep play current action
		if(animName == "Run" || animName == "Run2" || animName == "Walking" || animName == "Walking2" || animName == "InjuryRun"
		   || moveSpd != 0) {
			animation.CrossFade("InjuryRun");
			moveSpeed = 2.0f;
		}else {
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
		
		// Values 0 to 3: one in four LookAround2, two in four SitdownLookAround, one in four
		// IdleSitdownOnce.
		int idxx = Random.Range(0,4);
		
		if(idxx == 0)
		{
			animation.CrossFade("LookAround2");
		}
		else if(idxx == 1){
			animation.CrossFade("SitdownLookAround");
		}else if(idxx == 2){
			animation.CrossFade("SitdownLookAround");
		}else{
			animation.CrossFade("IdleSitdownOnce");	
		}
		
		yield return new WaitForSeconds(Random.Range(2.0f, 3.0f));
	}
	
	IEnumerator showBlood() {
		blood.SetActive(true);
		// The slider shows the player's health after the hit, and the blood overlay is hidden
		// again 0.5 s later.
		slider.value = GameManager.Instance.PlayerHealth;
		yield return new WaitForSeconds(0.5f);
		blood.SetActive(false);
		Debug.Log("Show Blood false");
		yield return new WaitForSeconds(0.5f);
	}
}
