/*
 * Plays a given click clip through the AudioSource on the scene's MonsterBookCtrl, which is found
 * once at Start; if no controller was found, nothing plays.
 */
using UnityEngine;

public class MonsterBookClickSE : MonoBehaviour
{
	//MonsterBookCtrlクラスのインスタンス格納用
	private MonsterBookCtrl myMonsterBookCtrl;

	void Start () 
	{
		myMonsterBookCtrl = FindObjectOfType<MonsterBookCtrl>();
	}

	public void PlayClickSE(AudioClip _clickSE)
	{
		// AudioSourceコンポーネント取得
		if(myMonsterBookCtrl != null)
			myMonsterBookCtrl.GetComponent<AudioSource>().PlayOneShot(_clickSE);
	}
}
