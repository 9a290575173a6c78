/*
 * Drives the dungeon selection window. SetDungeonNum picks the dungeon, ActivateStartButton sets
 * each start button's state from the player's rank and saved clear flags, and ActivateSelecter
 * shows or hides the window. Button 0 is gated by rank alone; buttons 1 and up also need a
 * PlayerPrefs flag.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 挑戦するダンジョンを選択する窓の制御
 */
public class DungeonAreaSelecter : MonoBehaviour {
    /// <summary>
    /// One-based: ActivateStartButton reads the title sprite at _dungeonNum - 1, so this must be
    /// set to 1 or more before that call.
    /// </summary>
    public int _dungeonNum =　0;                //ダンジョンの番号
    public Image _dungeonTitle;                 //ダンジョンのタイトルのイメージ
    public Sprite[] _dungeonTitleImage;         //ダンジョンのタイトルのイメージのリスト
    public Button[] _startButtons;              //挑戦するためのボタンリスト
    public Sprite _disableSprite;               //ランクが足りない時の見た目
    public Sprite _closeSprite;                 //挑戦ようのボタンをクリアしたときのみ使用する時の見た目
    public int[] _requiredRank=new int[3];      //必要ランク

    private void OnEnable() {
    }

    /**
     * 挑戦ようのボタンをアクティブにする
     */
    public void ActivateStartButton(int []ranks) {
        // ranks needs at least one entry per start button; it is kept so ActivateSelecter can
        // relabel the buttons later.
        _requiredRank = ranks;
        for (int i = 1; i < _startButtons.Length; i++) {
            _startButtons[i].interactable = false;

            SpriteState LocalSpriteState = _startButtons[i].spriteState;
            LocalSpriteState.disabledSprite = _disableSprite;

            // PlayerPrefs.GetInt returns 0 for a missing key, so a button stays locked until this
            // key is saved as 1. For dungeon 2, button 1 reads "Dungeon2_1".
            string DungeonKey = "Dungeon" + _dungeonNum + "_" + i;
            if (PlayerPrefs.GetInt(DungeonKey) == 1) {
                LocalSpriteState.disabledSprite = null;
            }

            _startButtons[i].spriteState = LocalSpriteState;
        }

        // A null disabledSprite now marks a flagged button. The rank check below makes only such
        // buttons, plus button 0, interactable.
        for (int i = 0; i < _startButtons.Length; i++) {
            SpriteState LocalSpriteState = _startButtons[i].spriteState;
            if (i == 0) {
                LocalSpriteState.disabledSprite = _closeSprite;
                _startButtons[i].spriteState = LocalSpriteState;
            } 
                // Below the required rank, every button stays non-interactable. A flagged button
                // shows RankShortage and the rank in its text, an unflagged one hides
                // RankShortage, and button 0 shows it.
                if (PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK) < ranks[i]) {
                if (LocalSpriteState.disabledSprite == null) {
                    _startButtons[i].transform.Find("RankShortage").gameObject.SetActive(true);
                    _startButtons[i].interactable = false;
                    _startButtons[i].GetComponentInChildren<UnityEngine.UI.Text>().text = "必要ランク" + ranks[i];
                } else {
                    _startButtons[i].interactable = false;
                    if (i == 0) {
                        _startButtons[i].transform.Find("RankShortage").gameObject.SetActive(true);
                    } else {
                        _startButtons[i].transform.Find("RankShortage").gameObject.SetActive(false);
                    }
                }
                } else {
                _startButtons[i].transform.Find("RankShortage").gameObject.SetActive(false);
                if (i == 0) {
                    LocalSpriteState.disabledSprite = null;
                    _startButtons[i].interactable = true;
                    _startButtons[i].spriteState = LocalSpriteState;
                }

                if (LocalSpriteState.disabledSprite == null) {
                    _startButtons[i].interactable = true;
                    _startButtons[i].spriteState = LocalSpriteState;
                }
            }
            // Every button, locked or not, gets the same target scene, for example DungeonScene2.
            _startButtons[i].GetComponent<SceneFader>().FadeTo = "DungeonScene" + _dungeonNum;
        }

        _dungeonTitle.sprite = _dungeonTitleImage[_dungeonNum - 1];
    }

    /**
     * 選択窓のアクティブ度合いを変更
     */
    public void ActivateSelecter(bool IsActive) {
        gameObject.SetActive(IsActive);

        for (int i = 0; i < _startButtons.Length; i++) {
            // Reads _requiredRank by button index, so the labels follow the ranks last passed to
            // ActivateStartButton.
            _startButtons[i].transform.Find("RankShortage").GetComponentInChildren<UnityEngine.UI.Text>().text ="必要ランク" + _requiredRank[i];
        }
    }

    /**
     * ダンジョンNumをセット
     */
    public void SetDungeonNum(int Num) {
        _dungeonNum = Num;
    }

    /**
     * ダンジョンのエリアのスタート地点を入力されたものに変更する
     */
    public void ChangeStartArea(int StartArea) {
        // StartArea is static on DungeonCtrl, so the value is held on the type rather than on this
        // window.
        DungeonCtrl.StartArea = StartArea;
    }
}
