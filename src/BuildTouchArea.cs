/*
 * Drives room placement during building. Each frame it finds the floor under the pointer, keeps
 * one candidate room instance on that floor, and snaps it to a slot from the RoomTouchDelegate. It
 * then registers the room with the MansionRoomCreator and flags any overlap with other rooms.
 * FloorTouchDelegate, RoomTouchDelegate and BuildTouchRoomAccessor are read from the same
 * GameObject in Awake and must be present there. The candidate is shared with the accessor through
 * RoomPrefab, and the chosen floor and slot go into the BuildTempData; deleteData resets all of
 * this.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildTouchArea : MonoBehaviour {

	[SerializeField] private Camera _camera = null;
	[SerializeField] private BaseTempData _tempData = null;
	[SerializeField] private MansionRoomCreator _mansionCreator = null;

	private FloorTouchDelegate _dFloor = null;
	private RoomTouchDelegate _dRoom = null;
	private BuildTouchRoomAccessor _acsRoom = null;

	[SerializeField] private GameObject _roomPrefab = null;
	private bool _layered = false;

	public bool Layered
	{
		get{ return _layered; }
	}

	/// <summary>
	/// Clears the floor and room touch state and the candidate room; with destroy false the room
	/// object stays in the scene but is no longer tracked here or in the accessor.
	/// </summary>
	public void deleteData(bool destroy)
	{
		if(_dFloor) {_dFloor.deleteFloorInfo();}
		if(_dRoom) {_dRoom.deleteRoomInfo();}
		_layered = false;

		// Building, set true in addRoomData, is cleared whether the object is then destroyed or
		// kept.
		if(_roomPrefab)
		{
			MansionHouseRoom room=_roomPrefab.GetComponent<MansionHouseRoom>();
			if(room)
			{
				room.Building=false;
			}
		}

		if(destroy && _roomPrefab)
		{
			GameObject.DestroyObject(_roomPrefab);
		}

		_roomPrefab = null;
		_acsRoom.RoomPrefab=null;
	}
	// Use this for initialization
	private void Awake () 
	{
		_dFloor = GetComponent<FloorTouchDelegate>();
		_dRoom = GetComponent<RoomTouchDelegate>();
		_acsRoom =GetComponent<BuildTouchRoomAccessor>();
	}


	// Update is called once per frame
	void Update ()
	{
		// Tracking pauses during the build animation, so the candidate room stays where it was
		// confirmed.
		if(_acsRoom.Animation)
		{
			return;
		}

		// クリック判定
		Vector2 mousePos = Input.mousePosition;
		GameObject hitFloor = _dFloor.getClickFloor(_camera, mousePos);
		// With no floor under the pointer, the candidate keeps its last position.
		if(!hitFloor)
		{
			return;// まだ
		}

		// フロア選択。ここまで来たら迷わない。

		// ルーム作製
		BuildTempData tempData = (BuildTempData) _tempData;
		// The room is created once from the selected BuildData and then reused as the pointer
		// moves.
		if(!_roomPrefab)
		{
			_roomPrefab = GameObject.Instantiate(tempData.BuildData.RoomObject, hitFloor.transform);
			_acsRoom.RoomPrefab = _roomPrefab;
		}

		// 仮親権変更
		_roomPrefab.transform.parent = hitFloor.transform;

		// 部屋位置特定
		Vector2 roomPrefabpos = _dRoom.calcRoomPosition(_camera, hitFloor, mousePos, getRoomWidth());

		// 設定
		_roomPrefab.transform.localPosition = roomPrefabpos;

		// 建物データを送る
		// 仮でデータを入れ込む
		addRoomData(_roomPrefab,_dFloor.Floor, _dRoom.Number);

		// 追加場所に部屋があるか探す
		_layered = layeredRoom(_roomPrefab, _dFloor.Floor , _dRoom.Number);

		// パーツの警告を表示非表示
		viewAlert(_roomPrefab, _layered);

		// 座標格納
		tempData.Floor = _dFloor.Floor;
		tempData.Number = _dRoom.Number;
	}

	public bool hasRoomPrefab()
	{
		if(_roomPrefab)
		{
			return true;
		}
		return false;
	}

	// 一時的な建物データをセット
	private void addRoomData(GameObject prefab, int floor, int  number)
	{
		// Floor and slot from the delegates are zero-based, so the creator receives them plus one;
		// this matches the one-based Number that layeredRoom subtracts 1 from.
		BaseMansionRoom room = prefab.GetComponent<BaseMansionRoom>();
		_mansionCreator.addRoomData(room, room.Kind, floor + 1, number + 1);
		_mansionCreator.addAccessorData(prefab , room.Kind, floor + 1, number + 1);


		MansionHouseRoom house = room.GetComponent<MansionHouseRoom>();
		if(house)
		{
			house.Building=true;
		}
	}

	// アラート表示
	private void viewAlert(GameObject prefab,bool view)
	{
		Transform tr = prefab.transform.Find("AlertImage");
		if(!tr)
		{
			return;
		}

		Image image = tr.gameObject.GetComponent<Image>();
		Color color = image.color;
		// Half alpha shows the child AlertImage while the room overlaps another; zero alpha hides
		// it.
		if(view)
		{
			color.a = 0.5f;
		}
		else
		{
			color.a = 0.0f;
		}

		image.color = color;
	}

	// 部屋重なってるかの判定
	private bool layeredRoom(GameObject prefab, int floor, int number)
	{
		BaseMansionRoom checkRoom = prefab.GetComponent<BaseMansionRoom>();
		int checkWidth = checkRoom.Width;
		int checkStart = number;
		// Both ranges are inclusive zero-based slots. A width-2 candidate at slot 2 covers 2..3,
		// and an existing room with Number 4 and width 1 covers 3..3, so they overlap and this
		// returns true.
		int checkEnd = checkStart + checkWidth - 1;

		foreach(Transform tr in _dFloor.getFloorTransform(floor))
		{
			// 自分自身はチェックしない
			GameObject room = tr.gameObject;
			if(room==prefab)
			{
				continue;
			}

			BaseMansionRoom baseRoom = room.GetComponent<BaseMansionRoom>();
			if(!baseRoom)
			{
				continue;
			}

			// 部屋の被った要素
			int baseNumber = baseRoom.Number - 1;
			int baseWidth = baseRoom.Width;
			int baseStart = baseNumber;
			int baseEnd = baseStart + baseWidth - 1;

			if(checkStart> baseEnd || checkEnd< baseStart)
			{
				continue;
			}

			return true;
		}

		return false;
	}

	// 幅取得
	private int getRoomWidth()
	{
		BuildTempData buildTempData = (BuildTempData) _tempData;
		// If _tempData is null, the cast yields null and a width of 1 is used.
		if(!buildTempData)
		{
			return 1;
		}

		BaseMansionRoom room = buildTempData.BuildData.RoomObject.GetComponent<BaseMansionRoom>();
		return room.Width;
	}
}
