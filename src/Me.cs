/*
 * Wraps PlayerPrefs to store the player's character id, level, experience, first-game flag,
 * identifier and device token, plus per-character collection flags. Every getter rereads storage,
 * so the private fields only hold the last value read and separate instances always agree.
 */
using UnityEngine;


public class Me {
	private int UserCharaId;
	private int UserCharaLevel;
	private int UserCharaExp;
	private int Is1stGame;

	public Me () {

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// GetInt returns 0 for a missing key, so a fresh install reads as not yet started.
	/// </summary>
	public int GetIs1stGame () {
		Is1stGame = PlayerPrefs.GetInt("Is1stGame");
		return Is1stGame;
	}

	public int GetUserCharaID () {
		UserCharaId = PlayerPrefs.GetInt("UserCharaId");
		return UserCharaId;
	}

	
	public int GetUserCharaLevel () {
		UserCharaLevel = PlayerPrefs.GetInt("UserCharaLevel");
		return UserCharaLevel;
	}

	public int GetUserCharaExp() {
		UserCharaExp = PlayerPrefs.GetInt("UserCharaExp");
		return UserCharaExp;
	}

	public int GetCollectionDogsByPPrefs(string name){
		return PlayerPrefs.GetInt(name);
	}
	
		
	public string GetUuId() {
		return PlayerPrefs.GetString("Uuid");
	}
	public string GetDeviceToken() {
		return PlayerPrefs.GetString("DeviceToken");
	}
	
	
	
	/// <summary>
	/// First-run setup: sets the character to id 1, level 1 and exp 0, and stores a new random GUID
	/// in place of any earlier one.
	/// </summary>
	public void SetIs1stGame(int value) {
		PlayerPrefs.SetInt("Is1stGame",value);
		SetUserCharaId (1);
		SetUserCharaLevel (1);
		SetUserCharaExp (0);
		
		//UUIDを作って記録
		string s = System.Guid.NewGuid().ToString();
		Debug.Log("_uuid:::::::"+s);
		SetUuid (s);
	}
	public void SetUuid(string str) {
		PlayerPrefs.SetString("Uuid",str);
	}

	public void SetDeviceToken(string str) {
		PlayerPrefs.SetString("DeviceToken",str);
	}
	
	public void SetUserCharaId(int value) {
		PlayerPrefs.SetInt("UserCharaId",value);
	}
	public void SetUserCharaLevel(int value) {
		PlayerPrefs.SetInt("UserCharaLevel",value);
	}
	public void SetUserCharaExp(int value) {
		PlayerPrefs.SetInt("UserCharaExp",value);
	}
	
	/// <summary>
	/// Name-keyed flags such as get_dog12 share one key space with every other stored preference.
	/// </summary>
	public void SetCollectionDogs(string value){
		PlayerPrefs.SetInt(value, 1);
	}

	/// <summary>
	/// The key joins id and level with an underscore, so id 3 and level 2 give the key 3_2.
	/// </summary>
	public void SetCollectionDogs(int id , int lv){
		PlayerPrefs.SetInt(id+"_"+lv, 1);
	}
	


}
