/*
 * Moves an enemy sprite each frame toward a target point, nudging that target with random steps
 * when the viewport position leaves set bounds and speeding up while the scene reports fever. A
 * click that the scene permits marks the enemy dead, updates experience, timestamp and collection
 * prefs, spawns a particle and reports the kill to the scene manager. Once dead, Update drives the
 * enemy sideways off screen and destroys it past x of 30. Update also steers the spawned particle
 * toward a fixed point.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;



public class MainSceneEnemy : MonoBehaviour {

	GameObject ParticleObj = null;

	public float speed = 0.7f;
	/// <summary>
	/// Seeded in Start from the viewport position and shifted by Update; MoveTowards uses it as the
	/// destination.
	/// </summary>
	private Vector2 target;

	Vector2 now_pos;
	Vector2 particle_start_pos;
	Vector2 my_chara_pos;

	public GameObject explosion;

	private Me me;

	/** 這狗狗是否存活中? */
	private bool IsAlive = true;

	public const float SPEED_WHEN_FEVER = 5.0f;

	MainSceneBase  main_scene_base;
	// Use this for initialization
	void Start () {

		target = Camera.main.WorldToViewportPoint(transform.position);
		main_scene_base = GameObject.Find("GameManager").GetComponent<MainSceneBase>();

		me = new Me();
		Debug.LogError("Enemy:"+transform.position);
	}
	
	// Update is called once per frame
	void Update () {


		GameObject MyChara = GameObject.Find("MyChara");
		my_chara_pos = MyChara.transform.position;

		float rx = Random.value;
		float ry = Random.value;
		now_pos = transform.position;

		Vector2 now_pos_view = Camera.main.WorldToViewportPoint(transform.position);
		
		float my_speed = 1f; 

		Animator anim = GetComponent<Animator>();

		//sort order
		if(now_pos.y < (my_chara_pos.y -0.3f)){
			renderer.sortingOrder = 1;
		}else{
			renderer.sortingOrder = -1;
		}

		if(ParticleObj != null){
			float speed = 0.1f;
			Vector2 pos = ParticleObj.transform.position;
			Vector2 mychara_pos ;
				mychara_pos.x = 2.203813f;
				mychara_pos.y = 7.437866f;
			// Inside this fixed box the particle is destroyed, but the rest of this frame still
			// moves it.
			if(pos.x >= 0.9719248f && pos.x <= 3.393685f && pos.y >= 6.111475f && pos.y <= 8.157464f){
				Destroy(ParticleObj);
			}
			float distance_x; 
			if(particle_start_pos.x > mychara_pos.x){
				distance_x = particle_start_pos.x - mychara_pos.x;
			}else{
				distance_x = mychara_pos.x - particle_start_pos.x;
			}

			float distance_y;

			if(particle_start_pos.y > mychara_pos.y){
				distance_y = particle_start_pos.y - mychara_pos.y;
			}else{
				distance_y = mychara_pos.y - particle_start_pos.y;
			}

			float z_speed_x;
			float z_speed_y;
			// Distances are taken from the spawn point, so the direction ratio stays fixed. The
			// longer axis moves 0.1 per frame: distances 2 and 1 give steps 0.1 and 0.05.
			if(distance_x > distance_y){
				z_speed_x = 1;
				z_speed_y = distance_y /distance_x;
			}else{
				z_speed_y = 1;
				z_speed_x = distance_x /distance_y;
			}

			if(mychara_pos.x > pos.x){
				pos.x += speed*z_speed_x;
			}else{
				pos.x -= speed*z_speed_x;
			}

			if(mychara_pos.y > pos.y){
				pos.y += speed*z_speed_y;
			}else{
				pos.y -= speed * z_speed_y;
			}

			ParticleObj.transform.position = pos;	
		}

		if(IsAlive){
			int allow_to_run = Random.Range(0,4);
			int anim_random = Random.Range(0,4);
			// Outside these viewport ranges the target moves back inward by a random 0–1 amount
			// every frame while the position stays out.
			if(now_pos_view.x < -12){
				target.x += rx;
				anim.SetBool("R_WALK",false);
			}

			if(now_pos_view.x > 12){
				target.x -= rx;
				anim.SetBool("R_WALK",false);
			}

			if(now_pos_view.y < -3.4f){
				target.y += ry;
			}

			if(now_pos_view.y > 5.5f){
				target.y -= ry;
			}

			if(main_scene_base.IsFever){
				my_speed = SPEED_WHEN_FEVER;
			}
		} else {

			// A dead enemy flees toward the side it is already on, at fifteen times normal speed.
			if(now_pos.x >0 ){
				target.x =50;
				target.y =-3;
				my_speed = 15;
				anim.SetBool("R_WALK",true);
				anim.SetBool("HUNTED",true);

			}else {
				target.x =-50;
				target.y =-3;
				my_speed = 15;
				anim.SetBool("R_WALK",false);
				anim.SetBool("HUNTED",true);
			}

			// Removal happens at 30, before the ±50 target is reached.
			if(now_pos.x > 30 || now_pos.x < -30){
				Destroy(this.gameObject);
				Destroy(ParticleObj);
			}
		}

		// Step per frame is speed × deltaTime × multiplier, so fever gives 0.7 × 5 = 3.5 units per
		// second.
		transform.position = Vector2.MoveTowards(this.transform.position, new Vector2 (target.x, target.y), speed*Time.deltaTime*my_speed);
	}

	/** 點的到 並且場景在攻擊的時候才允許攻擊 */
	void OnMouseDown(){
		// Clearing IsAlive below makes later clicks on this enemy do nothing.
		if(main_scene_base.MSIsBtClick && main_scene_base.IsEnemyAtk && IsAlive){

			int my_exp = PlayerPrefs.GetInt("UserCharaExp");
			PlayerPrefs.SetInt("UserCharaExp",my_exp+1);
			IsAlive = false;
			DateTime base_line_of_time =new DateTime(1978,7,24);
			DateTime date_time_now = DateTime.Now;
			TimeSpan ts = date_time_now - base_line_of_time;
			// The elapsed minutes since a fixed base time are stored as an int.
			int total_mins = (int)ts.TotalMinutes;
			PlayerPrefs.SetInt("last_touch_now",total_mins);

			int my_dog_love_point=int.Parse(name.Replace("dog",string.Empty));
			my_dog_love_point = 1;
			PlayerPrefs.SetInt("UserCharaExp",my_exp+my_dog_love_point);
			
			ParticleObj = (GameObject)Instantiate(Resources.Load("Prefabs/ATK-Particle"));
			if(ParticleObj != null){
				ParticleObj.transform.position = now_pos;
				particle_start_pos = now_pos;
			}

			//放圖鑑收集記錄
			if(me.GetCollectionDogsByPPrefs("get_"+name) != 1){
				me.SetCollectionDogs("get_"+name);

				string new_get_chara_ids = PlayerPrefs.GetString("NewGetCharaIds");
				Debug.Log("str1:::"+new_get_chara_ids);			

				// "_" plus the name is appended to the list.
				if(new_get_chara_ids.Length == 0){
					new_get_chara_ids = new_get_chara_ids +"_" +name;
					Debug.Log("str2:::"+new_get_chara_ids);	

					PlayerPrefs.SetString("NewGetCharaIds",new_get_chara_ids);
				}else{
					PlayerPrefs.SetString("NewGetCharaIds",new_get_chara_ids +"_" +name);
				}
			}

			main_scene_base.EnemyKill();
		}	
	}

	void OnDestroy(){
	}

	void OnTriggerEnter2D(Collider2D c){
	}
}
