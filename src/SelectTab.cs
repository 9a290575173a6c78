/*
 * Highlights the pressed tab and dims the other one.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 防具、武器のタブを選択したときの演出
 */
public class SelectTab : MonoBehaviour {
    public Button _weaponButton;            //武器のボタン
    public Button _armorButton;             //防具のボタン
	
    /**
     * ボタンが押された時の演出の関数
     */
    public void SelectButton(bool _isWeapon) {
        if (_isWeapon) {
            _weaponButton.image.color = Color.white;
            // The Vector4 converts to a Color: black at half alpha, which darkens the unselected
            // tab's image.
            _armorButton.image.color = new Vector4(0,0,0,0.5f);
        } else {
            _weaponButton.image.color = new Vector4(0, 0, 0, 0.5f);
            _armorButton.image.color = Color.white;
        }
    }
}
