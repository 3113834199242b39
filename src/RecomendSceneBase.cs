/*
 * Runs the cross-promotion screen. Start scales the four description texts to the screen width and
 * fills them. Update hit-tests each click against 2D colliders, then animates the back button or
 * opens a store page for the tapped banner.
 */
using UnityEngine;

public class RecomendSceneBase : MonoBehaviour {
	
	public GameObject RSBackBt;

	public GUIText Site1Desc;
	public GUIText Site2Desc;
	public GUIText Site3Desc;
	public GUIText Site4Desc;
	
	private string text = string.Empty;

	void Awake() {

	}

	// Use this for initialization
	void Start () {
		float baseW = 480;
		int baseFont = 13;
		// Font size scales linearly with width from 13 at 480 pixels. On a 720-pixel-wide screen
		// the ratio is 1.5 and the size is 19 after truncation.
		float wStandardRate = Screen.width/baseW;
		int fontSize = (int)(baseFont * wStandardRate);
		Site1Desc.fontSize = fontSize;
		Site2Desc.fontSize = fontSize;
		Site3Desc.fontSize = fontSize;
		Site4Desc.fontSize = fontSize;
		
		
		Site1Desc.text ="今ノリに乗ってる大人気俳優「斎藤工」くんと\n恋愛できちゃう!?\n【恋のシナリオ〜斎藤工と秘密の恋〜】\n女性向け乙女・恋愛シミュレーションゲーム\nドラマや映画などでひっぱりだこの斎藤工くんと\n秘密裏に恋をする―― ";
		Site2Desc.text ="ちびっちゃいモンスターを生贄にして、\n『イケメン悪魔』をどんどん『グリモアール』に\n封印しちゃおう！\nキミは悪魔の集まるお茶会に潜入した、\nスゴ腕召喚士。\nちびモンをお皿に積んで悪魔に捧げよう！";
		Site3Desc.text ="ホーム画面をカンタンにかわいくデコれる\nアイコン（icon）きせかえアプリ(｡ゝω･)b\n「スマホのホーム画面を\nもっとかわいく着せ替えたい！」\n「自分のオリジナルアイコンをつくりたい！」\nそんな女子の要望に答えたのがicontap!";
		Site4Desc.text ="LINEにすぐに送れるスタンプアプリの決定版！\n1タップでLINEやカカオトークに\n送れるから超らくちん♪\nゆるふわなかわいいイラストからネット系や\nシュール系のスタンプまで！\nえっそんなにエッジ効いてていいの！？";
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			Vector3 uiPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// OverlapPoint uses only x and y, so the camera depth in uiPos has no effect. A click
			// that hits no collider does nothing.
			Collider2D col = Physics2D.OverlapPoint(uiPos);
			if(col){
				GameObject obj = col.transform.gameObject;
				// Banners may lack an Animator. anim is used only in the back button case.
				Animator anim = obj.GetComponent<Animator> ();
				switch(obj.name){
				// Only the back button gets ON_CLICK. Banner taps leave the scene's animators
				// untouched.
				case "Recomend_btn_back":
					anim.SetBool("ON_CLICK", true);
					break;
				case "p_takumi":
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.talvito.saitoutakumi&hl=ja");
					break;
				case "p_gurimo":
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordazo.DropGameArc&hl=ja");
					break;
				case "p_icontaps":
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordazo.icon&hl=ja");
					break;
				case "p_mystamp":
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordazo.newyear&hl=ja");
					break;

				}
			}
		}
	}
}
