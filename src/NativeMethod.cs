/*
 * Awake keeps the hosting GameObject in a static field. The static bridge methods only log, and
 * getDeviceTokenByNative always returns null.
 */
using UnityEngine;

public class NativeMethod : MonoBehaviour {

	private static GameObject m_instance;
	
	public void Awake() { m_instance = this.gameObject; }

	/*MainFromJS*/
	public static void CallFuncA(string str) {
		Debug.Log("CallFuncA");
		Debug.Log("CallFuncA00");
	}
	public static void getDeviceToken() {
		Debug.Log("getDeviceToken");
	}
	
	/*OperateToBridge*/
	//デバイストークンを取得
	public static string getDeviceTokenByNative() {
		Debug.Log("getDeviceTokenByNative");
		return null;
	}
}
