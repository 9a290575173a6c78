/*
 * Builds the mansion's floors as UI children of a parent that is assigned from outside. Once that
 * parent exists, it reads the saved floor count and creates holders for clouds, build effects and
 * the oldman. It then swaps in an entrance and rooftop matched to the height and stacks one floor
 * per level, filling each with rooms from RoomSaveData through the sibling MansionRoomCreator.
 * Every placed piece is registered with MansionDataKeeper, and normal floors also with each
 * FloorTouchDelegate; vertical spacing comes from the floor prefab's height and drawing order from
 * sibling index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MansionFloorCreator : MonoBehaviour {

	[SerializeField]
	GameObject _floorObj;

	[SerializeField]
	GameObject _effectParent;

	[SerializeField]
	GameObject _oldmanParent;

	[SerializeField]
	GameObject _cloudParent;

	[SerializeField]
	List<GameObject> _entranceObjList;

	[SerializeField]
	List<GameObject> _roofTopObjList;

	[SerializeField]
	GameObject _parent;

	[SerializeField]
	List<FloorTouchDelegate> _dFloorList;
	[SerializeField]
	CanvasScaler _scaler;
	[SerializeField]
	BuildEffectCreator _buildEffCreator;
	[SerializeField]
	GameCloudCreator _cloudCreator;

	MansionRoomCreator _roomCreator;
	/// <summary>
	/// Height of one floor prefab, read once in Awake; createFloor uses it to space floors
	/// vertically.
	/// </summary>
	float _floorHeight;

	GameObject _entranceObj;
	GameObject _rooftopObj;
	GameObject _efParentObj;
	GameObject _oldmanParentObj;
	GameObject _cloudParentObj;

	//フロアの親と入口と屋上の親を設定
	public GameObject Parent{
		set{ _parent = value; }
	}

	//各値の初期化
	void Awake () {
		_roomCreator = this.GetComponent<MansionRoomCreator>();
		_floorHeight = _floorObj.GetComponent<RectTransform>().sizeDelta.y;
	}
	//部屋の追加生成コルーチン開始
	void Start(){
		StartCoroutine("startFloor");
	}
	/// <summary>
	/// Parent is given from outside, so this polls once per frame until it is set, then builds all
	/// floors once and ends.
	/// </summary>
	IEnumerator startFloor(){
		while(true){
			if(!_parent){
				yield return null;
			}
			else{
				createAllFloor();
				break;
			}
		}
	}
	/// <summary>
	/// フロアの生成を行い末端に屋上を生成
	/// </summary>
	/// <param name="floorNum">生成するの階数を設定 // 初期値は-1。-1の場合生成した数で初期化</param>
	public void createAllFloor(int floorNum=-1){
		// Clears the keeper's registered pieces first, since createFloor re-adds every floor,
		// entrance and rooftop it makes.
		MansionDataKeeper.Instance.removeAllMansion();

		// The default of -1 means "use the saved floor count"; any other value builds exactly that
		// many floors.
		if(floorNum == -1){
			floorNum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR);
		}

		int entranceLevel = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL);

		// The cloud, effect and oldman holders are made children of _parent; they are put first and
		// last among its children once the floors exist.
		createCloudParent();//雲親の生成処理
		createBuildEffectParent();//エフェクト親の生成処理
		createBuildOldmanParent();//兄貴親の作成処理

		// Runs before the floors so the rooftop and entrance already sit at the sibling positions
		// the floor insertions work around.
		changeEntrance(floorNum);//エントランスの変更

		//各フロア生成開始
		createFloors(floorNum);
		// After all insertions, clouds are moved to the front of the child order and the effect
		// and oldman holders to the back, in that order, so the oldman ends last.
		_cloudParentObj.transform.SetAsFirstSibling();//ClOUDを一番上に設定
		_efParentObj.transform.SetAsLastSibling();//エフェクトを一番下に設定
		_oldmanParentObj.transform.SetAsLastSibling();//にい兄貴を一番下に
	}
	/// <summary>
	/// 指定した階数のフロアを生成します。
	/// </summary>
	/// <param name="num">生成する数</param>
	public void createFloors(int num){
		// Each FloorTouchDelegate resets its list here; createFloor then refills it with the
		// normal floors only.
		for(int i=0;i < _dFloorList.Count;i++){
			_dFloorList[i].initFloorList();
		}
		for(int i = 0; i < num; i++){
			// Floor numbers start at 1 but the position index starts at 2, because index 1 is the
			// entrance: MansionFloor1 gets index 2, MansionFloor3 gets index 4.
			GameObject floor = createFloor(_floorObj,i+2,"MansionFloor"+(i+1));
			createRooms(floor,i+1);
			// Each new floor is inserted at sibling index 2, so floors made later sit earlier in
			// the child order than those made before them.
			floor.transform.SetSiblingIndex(2);
		}
	}
	/// <summary>
	/// 指定したPrefabからフロアを生成します。
	/// </summary>
	/// <returns>生成したフロア</returns>
	/// <param name="prefab">Prefab.</param>
	/// <param name="index">何番目のフロアか</param>
	public GameObject createFloor(GameObject prefab,int index,string floorName,bool addFloor=true){
		//オブジェクトの生成
		GameObject floor = Instantiate(prefab,_parent.transform);
		floor.transform.SetParent(_parent.transform);
		//位置を下に下げていく
		float width = _scaler.referenceResolution.x;
		float height = _scaler.referenceResolution.y;
		Vector2 pos = floor.transform.localPosition;
		// Each index step raises the piece by the floor height minus 3, and the fixed offsets and
		// half the reference height apply to every piece alike. For example, with a height of 100,
		// index 3 sits 194 above index 1, the entrance.
		pos.y += (_floorHeight-3) * (index-1) - 216 - 1.3f + height/2;
		pos.x += width/2;
		floor.transform.localPosition = pos;

		//フロアデータリストに入れる
		if(addFloor){
			for(int i=0;i < _dFloorList.Count;i++){
				_dFloorList[i].addFloor(floor);
			}
		}

		//CreateEffectをいれる
		BaseMansionRoom baseRoom = floor.GetComponent<BaseMansionRoom>();
		if(baseRoom != null){
			baseRoom.EffectCreate = _buildEffCreator;
		}
		//名前の変更
		floor.name = floorName;

		//旗管理の表示/非表示
		if(index % 3 == 0){
			Transform flagObj = floor.transform.Find("FlagManager");
			if(flagObj != null){
				flagObj.gameObject.SetActive(true);
			}
		}

		//フロアデータを配列に追加
		MansionDataKeeper.Instance.addMansion(floor);
		return floor;
	}
	/// <summary>
	/// 表示するEntranceを階数に応じたレベルのものに変更します。
	/// </summary>
	/// <param name="floorNum">Floor number.</param>
	public void changeEntrance(int floorNum){
		Debug.Log("Entrance FloorNum:"+floorNum);
			
		//エントランスを削除
		int level = 1;
		int entranceLevel = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL);
		if(floorNum >= 3){//3階になればレベルが上がる
			level = 2;
		}
		if(floorNum >= 6){//6階になればレベルが上がる
			level = 3;
		}
		if(floorNum >= 10){//10階になればレベルが上がる
			level = 4;
		}
		entranceLevel = level;
		// Old pieces are destroyed first so this can be called again as floors are added without
		// leaving duplicates.
		if(_entranceObj){
			DestroyObject(_entranceObj);
			_entranceObj = null;
		}
		if(_rooftopObj){
			DestroyObject(_rooftopObj);
			_rooftopObj = null;
		}
		createRooftop(entranceLevel,floorNum);
		createEntrance(entranceLevel,floorNum);
		// Saves the level derived from the floor count, so the stored value always follows the
		// height.
		PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL,entranceLevel);
	}

	/// <summary>
	/// The floor number is passed as both the floor index and the floor, and each saved room is
	/// rebuilt with its kind, level and slot number.
	/// </summary>
	private void createRooms(GameObject floor,int index){
		List<RoomSaveData.RoomData> fRooms = RoomSaveData.Instance.getRoomDatas(index);

		int count = fRooms.Count;
		for(int i=0;i<count;i++){
			int num = fRooms[i].Number;
			ConstData.ROOM_KIND kind = fRooms[i].Kind;
			int lv = fRooms[i].Level;
			_roomCreator.createRoom(floor.transform,index,kind,lv,index,num);
		}
	}

	private void createEntrance(int level,int floorNum){
		// The entrance is index 1, the lowest piece, and is then moved to second-to-last among the
		// parent's children.
		_entranceObj = createFloor(_entranceObjList[level-1], 1,("entranceLv"+level),false);

		int childCount = _entranceObj.transform.parent.childCount;
		_entranceObj.transform.SetSiblingIndex(childCount-2);
		Debug.Log("entChild:"+childCount);
	}

	private void createRooftop(int level,int floorNum){
		// The rooftop's index, floorNum+2, is one above the top floor, whose index is floorNum+1.
		_rooftopObj = createFloor(_roofTopObjList[level-1],floorNum+2,"roofTopLv"+level,false);
		_rooftopObj.transform.SetSiblingIndex(1);

	}

	/// <summary>
	/// フロアごとのエフェクトの親を作って、その親をフロアの親にセット２
	/// </summary>
	private void createBuildEffectParent(){
		// The effect holder is given to the BuildEffectCreator, so build effects spawn under
		// _parent.
		_efParentObj = Instantiate(_effectParent,_parent.transform);
		_efParentObj.transform.SetParent(_parent.transform);
		_buildEffCreator.EffectParent = _efParentObj;
	}
	private void createBuildOldmanParent(){
		_oldmanParentObj = Instantiate(_oldmanParent,_parent.transform);
		_oldmanParentObj.transform.SetParent(_parent.transform);
		_buildEffCreator.OldmanParent = _oldmanParentObj;
	}
	private void createCloudParent(){
		_cloudParentObj = Instantiate(_cloudParent,_parent.transform);
		_cloudParentObj.transform.SetParent(_parent.transform);
		_cloudCreator.Parent = _cloudParentObj;
	}
}
