/*
 * Plays a click sound through the AudioSource on the scene's DungeonCtrl when the battle-start
 * button is pressed.
 */
using UnityEngine;

/**
 * 戦闘開始ボタンをクリックしたときのSEを再生する
 */
public class BattleButtonClickSE : MonoBehaviour {
    private DungeonCtrl _myDungeonCtrl;     //SEを再生するDungeonCtrlのスクリプト
    public AudioClip _clickSE;              //クリックしたときのSE
	
    private void Start () {
        _myDungeonCtrl = FindObjectOfType<DungeonCtrl>();
	}

    /**
     * SEの再生
     */
    public void PlayClickSE() {
        // If no DungeonCtrl was found at Start, the click is silent.
        if (_myDungeonCtrl != null) {
            _myDungeonCtrl.GetComponent<AudioSource>().PlayOneShot(_clickSE);
        }
    }
}
