/*
 * Draws a peddler's stock item from an AreaEncountSetting for the current area and sets the
 * peddler's sprite to match.
 */
using UnityEngine;

/**
 * 行商人の行動管理
 */
public class Pediar_Ctrl : MonoBehaviour {
    public SpriteRenderer _pedlarSprite;    //行商人のスプライトレンダラー
    public Sprite[] _pedlarSprites;         //０：防具売り　１：武器売り
    public AreaEncountSetting _stockSetting;//エンカウントモンスター決定装置（ストック用）

	private void Start () {
		
	}

    /**
     * 行商人歯科のゲームオブジェクトをセットする
     * 武器か防具かによって返す行商人の替わる
     */
    public GameObject SetPedlar(int currentAreaNum) {
        GameObject _selectPediarObject = _stockSetting.SelectEncounter(currentAreaNum);
        // A found ArmorStats component counts as true and selects sprite 0; any other item gets
        // sprite 1.
        if (_selectPediarObject.GetComponent<ArmorStats>()) {
            _pedlarSprite.sprite = _pedlarSprites[0];
        } else {
            _pedlarSprite.sprite = _pedlarSprites[1];
        }
        return _selectPediarObject;
    }
}
