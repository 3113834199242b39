/*
 * When a level-up animation ends, finish clears IS_LEVELUP on its Animator and then calls
 * LevelupProc on the GameManager's MainSceneBase.
 */
using UnityEngine;

public class MainSceneLevelupAnime : MonoBehaviour {

	MainSceneBase main_scene_base;
	
	// Use this for initialization
	void Start () {
		main_scene_base = GameObject.Find("GameManager").GetComponent <MainSceneBase>();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	private void finish() {
		Animator anim = GetComponent("Animator") as Animator; 

		anim.SetBool ("IS_LEVELUP",false);
		main_scene_base.LevelupProc();

	}
}
