/*
 * The inventory button shown while exploring. Start fills its name and count labels. A press opens
 * DungeonCtrl's confirmation window and loads it with this tool, its index, and whether it may be
 * used in the choice phase.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 探索中のアイテムボタンを押した際の制御
 */
public class ToolItemButton : MonoBehaviour {
    private DungeonCtrl _myDungeonCtrl;         //ダンジョン進行時の挙動を決定するスクリプト
    public int _indexNum;                       //ボタンが何番目に生成されたか
    public int _itemNum;                        //所持エ数
    public GameObject _tool;                    //アイテムのオブジェクト
    public bool _enableUseInChoisePhase;        //選択フェイズで使用可能か

	private void Start () {
        _myDungeonCtrl = FindObjectOfType<DungeonCtrl>();
        // _tool must carry a BaseItemStats; its Name becomes the label.
        gameObject.transform.Find("ItemName").GetComponent<Text>().text = _tool.GetComponent<BaseItemStats>().Name;
        gameObject.transform.Find("ItemNum").GetComponent<Text>().text = _itemNum.ToString() + "コ";
	}

    /**
     * 押された際のダンジョン進行時の制御
     */
    public void SelectTool() {
        // The window is opened before its contents are set.
        _myDungeonCtrl.SetConfirmWindow(true);
        _myDungeonCtrl.SetConfirmInfo(_tool, _indexNum, _enableUseInChoisePhase);
    }

    /**
     * 自分を破棄する
     */
    public void DeleteSelef() {
        Destroy(this.gameObject);
    }
}
