/*
 * A list row in the equipment window for one weapon or armor inventory slot. Start fills the name,
 * performance, durability and element texts; if PlayerPrefs marks this index as equipped, it
 * prefixes "E:", selects the row and scrolls it into view. EquipChange equips or unequips through
 * DungeonCtrl, then broadcasts to sibling rows so each re-reads the PlayerPrefs index in
 * CheckEquipNode_Weapon or CheckEquipNode_Armor. The stored index 999 stands for bare hands.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>装備変更ボタン</summary>
public class EquipItemButton : MonoBehaviour {

	/// <summary>ダンジョンコントローラー</summary>
	private DungeonCtrl _myDungeonCtrl;

	/// <summary>自分のインデックス</summary>
	public int _indexNum;

	/// <summary>性能</summary>
	public int _performanceNum;

	/// <summary>耐久度</summary>
	public int _durableNum;

	/// <summary>アイテムオブジェクト</summary>
	public GameObject _tool;

	/// <summary>どちらの操作か判定するフラグ</summary>
	public bool _isWeapon;

	/// <summary>属性</summary>
	public int _elementNum;

	/// <summary>クリック時の効果音</summary>
	public AudioClip _clickSound;

	/// <summary>親のスクロールレクト</summary>
    RectTransform _parentScrollRect;

	/// <summary>自分の高さ</summary>
    float _myHeight;

	// Initialize
	void Start () {

		// The great-grandparent must carry both a RectTransform and a ScrollRect, since SetScroll
		// reads its height and scroll position.
		_parentScrollRect = this.transform.parent.parent.parent.GetComponent<RectTransform>();
		// The cached height is used by SetScroll as the height of every row, so the scroll math
		// assumes uniform rows.
		_myHeight = this.GetComponent<RectTransform>().rect.height;

		_myDungeonCtrl = FindObjectOfType<DungeonCtrl>();

		//武器の名前セット
		this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = _tool.GetComponent<BaseItemStats>().Name;


		// Every row runs this check, so when the stored index is 999, each row starts the
		// coroutine that resets the list to the top.
		if(_isWeapon)
		{
			//装備アイテムセット
			if(PlayerPrefs.GetInt("EquipWeaponInventoryNum") == _indexNum)
			{
				this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = "E:" + _tool.GetComponent<BaseItemStats>().Name;
				// Giving the equipped row UI selection makes the cursor start on it.
				EventSystem.current.SetSelectedGameObject(this.gameObject);

				//ウインドウ自動スクロール
		        StartCoroutine(SetScroll());
			}


			//素手のインデックスが999の場合、リストのトップにウインドウを表示
			if(PlayerPrefs.GetInt("EquipWeaponInventoryNum") == 999)
			{
				//ウインドウ自動スクロール
		        StartCoroutine(SetScrollTopPosition());
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("EquipArmorInventoryNum") == _indexNum)
			{
				
				this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = "E:" + _tool.GetComponent<BaseItemStats>().Name;
				EventSystem.current.SetSelectedGameObject(this.gameObject);

				//ウインドウ自動スクロール
		        StartCoroutine(SetScroll());
			}

			//素手のインデックスが999の場合、リストのトップにウインドウを表示
			if(PlayerPrefs.GetInt("EquipArmorInventoryNum") == 999)
			{
				//ウインドウ自動スクロール
		        StartCoroutine(SetScrollTopPosition());
			}
		}


		this.gameObject.transform.Find("PerformanceNum").GetComponent<Text>().text = _performanceNum.ToString();

		this.gameObject.transform.Find("DurableNum").GetComponent<Text>().text = _durableNum.ToString();

		//属性を判別
		ElementCheck();
	}

	void ElementCheck()
	{
		// Values outside 0–3 leave the Element text as it is in the prefab.
		switch(_elementNum)
		{
		//無属性
		case 0:
			this.gameObject.transform.Find("Element").GetComponent<Text>().text = "無";
			break;

		//火属性
		case 1:
			this.gameObject.transform.Find("Element").GetComponent<Text>().text = "火";
			break;

		//水属性
		case 2:
			this.gameObject.transform.Find("Element").GetComponent<Text>().text = "水";
			break;

		//木属性
		case 3:
			this.gameObject.transform.Find("Element").GetComponent<Text>().text = "木";
			break;
		}
	}

	/// <summary>装備を変更する</summary>
	public void EquipChange()
	{
		//クリック音再生
		_myDungeonCtrl.GetComponent<AudioSource>().PlayOneShot(_clickSound);

		//ボタンの強制選択
		EventSystem.current.SetSelectedGameObject(this.gameObject);

		if(_isWeapon)
		{
			//ボタンが選択されている場合、装備を素手とする
			if(PlayerPrefs.GetInt("EquipWeaponInventoryNum") == _indexNum)
			{
				// Clicking the row that is already equipped unequips it; 999 is the bare-hands
				// index that HeroBattleStats also falls back to.
				_myDungeonCtrl.HeroWeaponChange(999);
			}
			//ボタンが選択されてない場合、装備をこのアイテムとする
			else
			{
				_myDungeonCtrl.HeroWeaponChange(_indexNum);
			}

			//兄弟ボタンのの武器装備状況を確認
			this.transform.parent.BroadcastMessage("CheckEquipNode_Weapon", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			//ボタンが選択されている場合、装備を素手とする
			if(PlayerPrefs.GetInt("EquipArmorInventoryNum") == _indexNum)
			{
				_myDungeonCtrl.HeroArmorChange(999);
			}
			//ボタンが選択されてない場合、装備をこのアイテムとする
			else
			{
				_myDungeonCtrl.HeroArmorChange(_indexNum);
			}

			//兄弟ボタンの防具装備状況を確認
			this.transform.parent.BroadcastMessage("CheckEquipNode_Armor", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>武器装備の状態をチェック</summary>
	public void CheckEquipNode_Weapon()
	{
		//プレイヤーの武器インベントリーインデックスが自分と一致
		if(PlayerPrefs.GetInt("EquipWeaponInventoryNum") == _indexNum)
		{
			//現在装備してる武器にEをつける
			this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = "E:" + _tool.GetComponent<BaseItemStats>().Name;
			// The equipped row takes selection again, so the cursor stays on it after the
			// broadcast.
			EventSystem.current.SetSelectedGameObject(this.gameObject);
		}
		else
		{
			//Eを消す
			this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = _tool.GetComponent<BaseItemStats>().Name;
		}
	}

	/// <summary>防具装備の状態をチェック</summary>
	public void CheckEquipNode_Armor()
	{
		//プレイヤーの防具インベントリーインデックスが自分と一致
		if(PlayerPrefs.GetInt("EquipArmorInventoryNum") == _indexNum)
		{
			//現在装備してる防具にEをつける
			this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = "E:" + _tool.GetComponent<BaseItemStats>().Name;
			// The equipped row takes selection again, so the cursor stays on it after the
			// broadcast.
			EventSystem.current.SetSelectedGameObject(this.gameObject);
		}
		else
		{
			//Eを消す
			this.gameObject.transform.Find("EquipName").GetComponent<Text>().text = _tool.GetComponent<BaseItemStats>().Name;
		}
	}

	/// <summary>自分を消去</summary>
	public void DeleteSelef()
	{
		Destroy(this.gameObject);
	}

    /// <summary>カーソルがプッシュしたボタンの時だけしか使わない</summary>
    private IEnumerator SetScroll()
    {
        // Waits until the frame ends, after layout has run, before reading any sizes or setting
        // the scroll.
        yield return new WaitForEndOfFrame();

        //親のスクロールレクトコンポーネント
        ScrollRect myRect = _parentScrollRect.GetComponent<ScrollRect>();

        //スクロールを上限に設定（こうしとくとトグルが押された時に自動でスクロールビューも更新される。一番上から始まるとき対策）

        myRect.verticalNormalizedPosition = 1.0f;

        // An item already in view leaves the list at the top.
        if (_parentScrollRect.rect.height >= _myHeight * _indexNum)
        {
            // If the viewport covers index × row height, the row is already visible from the top.
            // Example: with a viewport of 400 and rows of 50, indexes 0–8 keep the top position.
            yield break;
        }

        //真ん中らへんの要素を選択したとき

        // 子要素の数
        int NumOfChild = this.transform.parent.childCount;

        //ボタンの位置から逆算して正規化された位置　ボタンの中心点を狙ってる
        float y = (this._indexNum + 0.5f) / NumOfChild;

        // y is the row centre as a fraction of the list, measured from the top, and half a
        // viewport in that fraction is subtracted to centre it. Example: index 10 of 20 rows gives
        // y = 0.525; with row 50 and viewport 400, scrollY = 0.525 − 0.0625 = 0.4625.
        float scrollY = y - 0.5f * this._myHeight / this._parentScrollRect.rect.height;
        //スクロール値の正規化

        float ny = scrollY / (1 - this._myHeight / this._parentScrollRect.rect.height);
        // Continuing the example, ny = 0.4625 / 0.875 ≈ 0.529. verticalNormalizedPosition is 1 at
        // the top, so the value is inverted to ≈ 0.471 and clamped to 0–1.
        myRect.verticalNormalizedPosition = Mathf.Clamp(1.0f - ny, 0.0f, 1.0f);

        yield return null;
    }


    /// <summary>リストのトップがアクティブのときのスクロール</summary>
    private IEnumerator SetScrollTopPosition()
    {
        // Used when bare hands are equipped; no row is highlighted, so the list just rests at the
        // top.
        yield return new WaitForEndOfFrame();

        //親のスクロールレクトコンポーネント
        ScrollRect myRect = _parentScrollRect.GetComponent<ScrollRect>();

        //スクロールを上限に設定（こうしとくとトグルが押された時に自動でスクロールビューも更新される。一番上から始まるとき対策）
        myRect.verticalNormalizedPosition = 1.0f;

        yield return null;
    }
}
