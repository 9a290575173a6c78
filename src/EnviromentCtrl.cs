using UnityEngine;
using UnityEngine.UI;

/**
 * 背景１つ１つの判定管理
 */
public class EnviromentCtrl : MonoBehaviour {
    private DungeonCtrl _myDungeonCtrl;   //この背景群の管理責任エリア番号を取得するスクリプト
    private Image _myImage;
    /*
     * この背景が表示される、確率（０～１００）
     * エリアの番号
     */
    public float _activateRate;
    public int _activateArea;
	
    private void Awake() {
        _myImage = GetComponent<Image>();
    }

    private void Start () {
        Setting();
	}

    /**
     * レンダラーの判定
     */
    public void Setting () {
        _myDungeonCtrl = FindObjectOfType<DungeonCtrl>();
        //判定前に一度消してそのあとエリアと確率の条件をクリアしているときのみレンダラーを入れる
        _myImage.enabled = false;
        // Shown when the roll is at most _activateRate. A rate of 30 shows about 30% of the time.
        float SelectValue = UnityEngine.Random.value * 100;
        // _currentAreaNum is 0-based. _activateArea 3 shows from area index 2 onward.
        if ((SelectValue <= _activateRate) && (_myDungeonCtrl._currentAreaNum + 1 >= _activateArea)) {
            _myImage.enabled = true;
        }
    }
}
