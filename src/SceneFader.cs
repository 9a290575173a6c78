/*
 * Asks the scene's FadeManager to fade out and load the scene named in FadeTo; DungeonAreaSelecter
 * writes FadeTo on the start buttons.
 */
using UnityEngine;

/**
 * フェードの制御（フェードの決定）
 */
public class SceneFader : MonoBehaviour
{
	//フェードしたときに遷移するシーン名
	public string FadeTo;	
	//フェードアウトの時間
	public float ExitTime;	
	//フェードインの時間
	public float EnterTime;

	//フェードマネージャーオブジェクトを入れる
	public GameObject FadeManagerObject;
	//フェードマネージャーに依頼する人
	private FadeManager FadeScript;

	//起動時にフェードマネージャーを探し、なければnull
	void Start () {
		FadeManager foundManager = FindObjectOfType<FadeManager>();
		// Stays null when no FadeManager exists, and FadeScene then does nothing.
		FadeManagerObject = foundManager != null ? foundManager.gameObject : null;
		if (FadeManagerObject != null)
		{
			FadeScript = FadeManagerObject.GetComponent<FadeManager>();
		}
	}

	/**
	 * 実行されるフェード
	 */
	public void FadeScene() {

		// A request made while isFading is true is ignored.
		if (FadeScript != null && FadeScript.isFading == false) {	//フェードマネージャーに生存を確認した際、フェードアウト中で無いことを確認して、指示を出す。
			FadeManager.Instance.LoadLevel (FadeTo, ExitTime, EnterTime);
		}
	}
}
