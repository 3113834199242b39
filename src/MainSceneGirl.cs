/*
 * Drives one wandering character: each frame it drifts left toward a target that keeps moving,
 * drags a particle effect behind it, and ends itself when it reaches the catch zone, leaves the
 * screen or is let go. Dragging moves it under the pointer. Each drag frame has a 1-in-70 chance
 * of an escape once it is above y 2, which ends it and leaves a copy tagged "EscapeGog" that
 * Update sends off to the right. Every ending path sets girlsCount on the shared MainSceneBase
 * to 0, switches that object's timer animator and objects to their end state, and destroys the
 * particle object. A catch also stores which character was caught.
 */
using UnityEngine;

public class MainSceneGirl : MonoBehaviour {

	public float speed = 0.5f;
	
	/// <summary>
	/// Point the character walks toward. Start seeds it from the viewport position, Update lowers
	/// its x every frame, and an escape overwrites it with a fixed far-right point.
	/// </summary>
	private Vector2 target;
	
	private bool IsAlive = true;
	
	public GameObject ParticleObj;

	
	/// <summary>
	/// Set in OnMouseDown. screenPoint keeps the grab depth and offset keeps the gap between the
	/// object and the pointer, so OnMouseDrag moves the object without snapping its centre to the
	/// finger.
	/// </summary>
	private Vector3 screenPoint;
	private Vector3 offset;

	/// <summary>
	/// Copied at the top of each Update. The particle, the zone checks and the escape check all
	/// read this copy, so in OnMouseDrag it can be one frame behind the pointer.
	/// </summary>
	public Vector2 girl_now_pos;
	
	
	private bool IsHunted;  //Hunt Flag
	private bool IsEscape;

	private Me me;
	private MainSceneBase main_scene_base;

	// Use this for initialization
	void Start () {
		me = new Me();

		main_scene_base = GameObject.Find ("GameManager").GetComponent<MainSceneBase>();

		target = Camera.main.WorldToViewportPoint (transform.position);
		
		//ParticleをHandle
		addParticle();
		// Tutorial popup 2 shows only once per install, because the flag is stored right after the
		// first showing.
		if(PlayerPrefs.GetInt("TutorialPopup2") != 1){
			Debug.Log("Proc0");
			main_scene_base.setTutorialPopup(2);
			PlayerPrefs.SetInt("TutorialPopup2" , 1);
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		int effectCoef = 1;
		
		moveParticle();
		
		
		var randomStep = Random.value;
		
		girl_now_pos = this.transform.position;
		
		// Random.value lies in [0,1], so target.x drops by 0.5 per frame on average and the
		// character keeps heading left. Escaping characters skip this step because their target is
		// fixed below.
		if(IsAlive && this.tag != "EscapeGog"){
			target.x -= randomStep;
		}

		
		// The catch zone is the world box x 2..4, y 6..8. A character tagged as escaping is never
		// caught here.
		if( girl_now_pos.x >= 2f && girl_now_pos.x <= 4f && girl_now_pos.y >= 6f && girl_now_pos.y <= 8f && this.tag != "EscapeGog"){
			main_scene_base.girlsCount = 0;

			//最後に捕まえたワンダーを記録
			PlayerPrefs.SetString("CLEAR" , this.name);
			// dog12 maps to character id 2, dog13 maps to 3, and every other name maps to 4.
			if( this.name == "dog12" ){
				me.SetUserCharaId(2);
			}else if( this.name == "dog13" ){
				me.SetUserCharaId(3);
			}else{
				me.SetUserCharaId(4);
			}
			main_scene_base.NowBornBaby = true;
			
			Animator animA = main_scene_base.MSGialDogTime.GetComponent<Animator>();
			animA.SetBool("IS_START",false);
			animA.SetBool("IS_LOOP",false);
			animA.SetBool("IS_END",true);
			animA.SetBool("IS_RESET",false);
			
			main_scene_base.MSGirlsTimeStart.SetActiveRecursively(false);
			main_scene_base.MSGirlsTimeLoop.SetActiveRecursively(false);
			main_scene_base.MSGirlsTimeEnd.SetActiveRecursively(true);
			
			
			// Destroy takes effect at the end of the frame, so the particle cleanup and the
			// animator call that follow still run.
			Destroy(this.gameObject);
			ParticleObj.particleSystem.Stop();
			Destroy(ParticleObj);
			
			Animator animHB = main_scene_base.MSHuntBoxObj.GetComponent<Animator>();
			animHB.SetBool("INSERT",true);
		}
		
		// Past x -9 the character counts as lost to the left. Here the hunt box is destroyed,
		// whereas a catch only plays its INSERT animation.
		if( girl_now_pos.x <= -9f ){
			
			Destroy(this.gameObject);
			ParticleObj.particleSystem.Stop();
			Destroy(ParticleObj);
			Destroy(main_scene_base.MSHuntBoxObj);
			main_scene_base.girlsCount = 0;
			
			Animator anim = main_scene_base.MSGialDogTime.GetComponent<Animator>();
			anim.SetBool("IS_START",false);
			anim.SetBool("IS_LOOP",false);
			anim.SetBool("IS_END",true);
			anim.SetBool("IS_RESET",false);
			
			main_scene_base.MSGirlsTimeStart.SetActiveRecursively(false);
			main_scene_base.MSGirlsTimeLoop.SetActiveRecursively(false);
			main_scene_base.MSGirlsTimeEnd.SetActiveRecursively(true);
		
		}
		
		// An escaping character aims far to the right, and effectCoef 30 makes its step 0.5*30 =
		// 15 units per second at the default speed.
		if(this.tag == "EscapeGog"){
			target.x = 50f;
			target.y = -3f;
			effectCoef = 30;
			Animator anim = GetComponent<Animator>(); 
			anim.SetBool("R_WALK", true);
		}
		
		// The outer bound of ±10 removes characters that run off either side, which includes
		// escapers heading right.
		if(girl_now_pos.x > 10f || girl_now_pos.x < -10f ){
			Debug.Log("DELETE!!");
			main_scene_base.girlsCount = 0;		
			Destroy(this.gameObject);
			Destroy(main_scene_base.MSHuntBoxObj);
			ParticleObj.particleSystem.Stop();
			Destroy(ParticleObj);
			
			Animator anim = main_scene_base.MSGialDogTime.GetComponent<Animator>();
			anim.SetBool("IS_START",false);
			anim.SetBool("IS_LOOP",false);
			anim.SetBool("IS_END",true);
			anim.SetBool("IS_RESET",false);
			
			main_scene_base.MSGirlsTimeStart.SetActiveRecursively(false);
			main_scene_base.MSGirlsTimeLoop.SetActiveRecursively(false);
			main_scene_base.MSGirlsTimeEnd.SetActiveRecursively(true);
		}
		
		// MoveTowards never overshoots the target and moves at most speed*deltaTime*effectCoef per
		// frame.
		transform.position = Vector2.MoveTowards(transform.position, new Vector2(target.x, target.y), speed * Time.deltaTime * effectCoef);

	}
	
	void OnMouseDown() {
	      screenPoint = Camera.main.WorldToScreenPoint(transform.position);
	      offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
	
	/// <summary>
	/// Releasing a drag always loses the character. It is marked escaped, deactivated and
	/// destroyed, MakeGirlDogTargetPos gets its name and last position, and it is still recorded in
	/// the collection.
	/// </summary>
	void OnMouseUp() {
		Debug.Log("OnMouseUp");
		this.tag = "EscapeGog";
		this.active = false;
		
		Destroy(this.gameObject);
		ParticleObj.particleSystem.Stop();
		Destroy(main_scene_base.MSHuntBoxObj);
		Destroy(ParticleObj);
		
		main_scene_base.girlsCount = 0;
		
		main_scene_base.MSGirlsTimeStart.SetActiveRecursively(false);
		main_scene_base.MSGirlsTimeLoop.SetActiveRecursively(false);
		main_scene_base.MSGirlsTimeEnd.SetActiveRecursively(true);
		
		
		main_scene_base.setFukidashi(2);
		
		Animator anim = main_scene_base.MSGialDogTime.GetComponent<Animator>();
		anim.SetBool("IS_START",false);
		anim.SetBool("IS_LOOP",false);
		anim.SetBool("IS_END",true);
		anim.SetBool("IS_RESET",false);
		
		main_scene_base.MakeGirlDogTargetPos(this.name,girl_now_pos);
		
		//コレクションを記録
		if(me.GetCollectionDogsByPPrefs("get_"+this.name) != 1){
			me.SetCollectionDogs("get_"+this.name);
		}
	}

	/*
	 * ポインティングイベント用
	 */
	void OnMouseExit() {
	}
	void OnMouseEnter(){

	}
	void OnMouseOver() {

	}
		
	/// <summary>
	/// A drag records the character under the key get_&lt;name&gt; on the first drag frame, even if
	/// it is lost later.
	/// </summary>
	void OnMouseDrag() {
		Debug.Log("OnMouseDrag");
		if(me.GetCollectionDogsByPPrefs("get_"+this.name) != 1){
			me.SetCollectionDogs("get_"+this.name);
		}
		
		
		Animator anim = GetComponent<Animator>(); 
		anim.SetBool("R_WALK", true);
		// The int overload of Random.Range excludes 70, so each frame has a 1-in-70 chance. At y 2
		// or below the character never escapes.
		int i = Random.Range(0, 70);
		if( i == 0 && girl_now_pos.y > 2f){
			this.tag = "EscapeGog";
			this.active = false;
			Destroy(this.gameObject);
			ParticleObj.particleSystem.Stop();
			Destroy(ParticleObj);
			Destroy(main_scene_base.MSHuntBoxObj);
			main_scene_base.MakeGirlDogTargetPos(this.name,girl_now_pos);
			main_scene_base.setFukidashi(2);
		}else{
		    //attempt to move the gameObject:
		    Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		    Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		    transform.position = curPosition;   
		}
	}
	
	void  OnTriggerEnter2D ( Collider2D  c  ){
	}
	
	/// <summary>
	/// Called in Start before the first Update has set girl_now_pos, so moveParticle moves the
	/// particle into place on the first frame.
	/// </summary>
	private void addParticle() {
		ParticleObj = (GameObject)Instantiate(Resources.Load("Prefabs/Particle2"));
		if(ParticleObj != null) {
			Vector2 pos = new Vector2();
			pos.x = girl_now_pos.x;
			pos.y = girl_now_pos.y;
			ParticleObj.transform.position = pos;
			ParticleObj.particleSystem.Play();
		}
	}
	
	/// <summary>
	/// Keeps the particle half a unit below the character, on the GUI sorting layer at order -1,
	/// and calls Play every frame.
	/// </summary>
	private void moveParticle() {
		Vector2 pos = new Vector2();
		pos.x = girl_now_pos.x;
		pos.y = girl_now_pos.y-0.5f;
		ParticleObj.transform.position = pos;
		ParticleObj.renderer.sortingLayerName = "GUI";
		ParticleObj.renderer.sortingOrder = -1;
		ParticleObj.particleSystem.Play();
	}
	}
