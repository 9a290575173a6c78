/*
 * On start, shows a one-time notice for the first area tier the player's rank has newly reached,
 * and hides it when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * エリア選択時の通知
 */
public class SelectAreaNotice : MonoBehaviour {
    private Canvas _myCanvas;
    public AreaRankSetting[] _areaRanks;    //通知用にランクごとに出現場所、出現すべきイメージを設定（出現演出１）
    public Sprite[] _areaName;            //通知用に出現場所、出現すべきイメージを設定（出現演出２）
    public Sprite[] _areaNum;             //通知用に出現場所、出現すべきイメージを設定（出現演出３）

	//通知すべきランクを計算して通知する。
    private void Start () {
        _myCanvas = GetComponent<Canvas>();
        _myCanvas.enabled = false;

        CheckRank();
	}

    /**
     * 通知すべきランクかを判定し、PlayerPrefsのキーから通知したかを参照し、通知すべきなら通知する。
     * それ以外は呼ばない。
     */
    private void CheckRank() {
        // Tiers i from 0 to 2 form the outer loop, so every area's tier 0 is checked before any
        // tier 1. Each RankSetting needs at least three entries, and _areaNum needs at least three
        // sprites.
        for (int i = 0; i < 3; i++) {
            for (int n = 1; n < (_areaRanks.Length + 1); n++) {
                if ((PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK) >= _areaRanks[n-1].RankSetting[i])) {
                    // A missing key reads as 0; area 2, tier 0 uses "DungeonAreaNotice2_0".
                    string NoticeKey = "DungeonAreaNotice" + n.ToString() + "_" + i.ToString();
                    if (PlayerPrefs.GetInt(NoticeKey) == 0) {
                        var Title = transform.Find("AreaName").GetComponent<UnityEngine.UI.Image>();
                        _myCanvas.enabled = true;
                        Title.sprite = _areaName[n-1];
                        Title.SetNativeSize();
                        // Applied after SetNativeSize, so the title shows at three times its
                        // sprite size.
                        Title.rectTransform.localScale = Title.rectTransform.localScale * 3;
                        var Num = transform.Find("AreaNum").GetComponent<UnityEngine.UI.Image>();
                        Num.sprite = _areaNum[i];

                        // Saving 1 and returning means at most one notice appears per scene start;
                        // the others appear on later starts.
                        PlayerPrefs.SetInt(NoticeKey, 1);
                        return;
                    }
                }
            }
        }
    }

    /**
     * UIをクリックされた時、通知画面を閉じる
     */
    public void ColseSelf() {
        if (_myCanvas != null) {
            _myCanvas.enabled = false;
        }
    }
}
