using UnityEngine;

public class MansionLevelUpAccessor : MonoBehaviour {

	//Resourcesにある強化したいLevelに関する情報の指定
	[SerializeField]
	ScriptableObject _levelUpInfo;
	//強化したいRoomのオブジェクトの指定
	[SerializeField]
	GameObject _levelUpRoomObject;

	EnterLevelUpButton _enterLevelUp;
	GameObject _baseRoom;
	GameObject _levelUpMaxImage;

	//上記の変数にアクセスするための公開関数
	public ScriptableObject LevelUpInfo{get{return _levelUpInfo;}}
	public GameObject LevelUpRoomObject{get{return _levelUpRoomObject;}}

	/// <summary>
	/// Levelを上げるRoomへのAccessorを送る
	/// </summary>
	/// <param name="enter">Enter level up object.</param>
	public EnterLevelUpButton EnterLevelUp{
		// Shared across rooms. levelUp points it at whichever accessor was clicked last.
		set{_enterLevelUp = value;}
	}
	/// <summary>
	/// 強化することになったRoomのObjectを取得
	/// </summary>
	/// <value>The base room.</value>
	public GameObject BaseRoom{get{return _baseRoom;}}
	/// <summary>
	/// 強化することができる場合非表示にして、そうでない場合は表示にする
	/// </summary>
	/// <param name="maxImage">Max image.</param>
	public GameObject LevelUpMaxImage{
		set{ _levelUpMaxImage = value;}
	}

	/// <summary>
	/// ShopCalcWindow_LevelPlanelのボタンに呼び出される関数
	/// </summary>
	public void levelUp(GameObject baseRoom){
		//指定した強化先が存在しない場合は最大レベル表示
		if(!_levelUpInfo || !_levelUpRoomObject){
			_levelUpMaxImage.SetActive(true);
		}
		else{
			_levelUpMaxImage.SetActive(false);
		}
		//値を設定する　強化先に関する値とどのRoomが押されたか
		_enterLevelUp.Accessor = this;
		_baseRoom = baseRoom;
	}
}
