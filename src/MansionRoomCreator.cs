/*
 * Instantiates a room prefab chosen by kind and level onto a floor and records its shop window,
 * floor and slot on its BaseMansionRoom. It shifts the room sideways by slot and width and wires
 * whichever accessor components the prefab has to shared UI objects picked by position in
 * _enterObjectList. House rooms are also registered with the coin updater and the collect button.
 * The order of entries in _enterObjectList, _coinList, _windowList and _shopInfoList is part of
 * the contract.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MansionRoomCreator : MonoBehaviour {

	//屋、各武器屋、他の部屋などのオブジェクトをいれる
	[SerializeField]
	List<GameObject> _houseRoomList;
	[SerializeField]
	List<GameObject> _weaponRoomList;
	[SerializeField]
	List<GameObject> _armorRoomList;
	[SerializeField]
	List<GameObject> _toolRoomList;
	[SerializeField]
	List<GameObject> _compositionRoomList;
	[SerializeField]
	List<GameObject> _pawnRoomList;
	[SerializeField]
	List<GameObject> _smithRoomList;

	[SerializeField]
	List<GameObject> _bigHouseRoomList;
	[SerializeField]
	List<GameObject> _celebHouseRoomList;

	//ShopWindowにアクセスするための入室ボタン、その他アクセス先をいれる
	[SerializeField]
	List<GameObject> _enterObjectList;

	//各武具屋のwindowを保持するList
	[SerializeField]
	List<GameObject> _windowList;
	//各武具屋のwindowが保持するProductの種類を記録するList
	[SerializeField]
	List<ProductWindowInfo> _shopInfoList;

	[SerializeField]
	List<GameObject> _coinList;

	/// <summary>
	/// 引数のパラメータを解析し、Room生成行動に移る
	/// </summary>
	/// <param name="floorObj">Floor object.</param>
	/// <param name="floorIndex">Floor index.</param>
	/// <param name="kind">Kind.</param>
	/// <param name="level">Level.</param>
	/// <param name="floor">Floor.</param>
	/// <param name="number">Number.</param>
	public void createRoom(Transform floorObj,int floorIndex,ConstData.ROOM_KIND kind,int level,int floor,int number){
		// Each prefab list is indexed by level-1, so level 1 picks the first entry; any kind not
		// matched leaves the prefab null for Instantiate.
		GameObject shop = selectShop(floorObj,kind,level);
		shop.transform.SetParent(floorObj);
		BaseMansionRoom roomData = shop.GetComponent<BaseMansionRoom>();
		//店へのデータを登録
		addRoomData(roomData,kind,floorIndex,number);
		//必要があれば特殊処理
		int width = roomData.Width;
		Vector2 pos = shop.transform.localPosition;
		// Slots are 1-based, and wider rooms are centred across their slots. With number 2 and
		// width 1 this gives 1 slot width plus addX 2. With width 2 it gives 1.5 widths plus addX
		// 0.75. With number 1 and width 3 it gives 1 width plus addX 2.
		pos.x += (number - 1 + (width-1)/2.0f) * ConstData.SIZE_WIDTH_FLOOR;
		float addX = number * 0.5f + 1;
		if(width == 2){
			addX /= 2;
			addX += (number - 1) * 0.25f - 0.5f;
		}
		else if(width == 3){
			addX += 0.5f;
		}
		pos.x += addX;

		shop.transform.localPosition = pos;
		//入室できるように入室ボタン等へのアクセスポイント作成
		addAccessorData(shop,kind,floor,number);
	}

	private GameObject selectShop(Transform floor,ConstData.ROOM_KIND kind,int level){
		GameObject roomObj = null;
		if(kind == ConstData.ROOM_KIND.WEAPON){
			roomObj = _weaponRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.ARMOR){
			roomObj = _armorRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.TOOL){
			roomObj = _toolRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.COMPOSITION){
			roomObj = _compositionRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.PAWN){
			roomObj = _pawnRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.SMITH){
			roomObj = _smithRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.NORMAL_HOUSE){
			roomObj = _houseRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.BIG_HOUSE){
			roomObj = _bigHouseRoomList[level-1];
		}else if(kind == ConstData.ROOM_KIND.CELEB_HOUSE){
			roomObj = _celebHouseRoomList[level-1];
		}
		return Instantiate(roomObj,floor);
	}
	/// <summary>
	/// 入室ボタンから飛んでいく店への番地や対応するshopwindowの場所などを把握させるためのデータを格納する
	/// </summary>
	/// <param name="roomData">Room data.</param>
	/// <param name="kind">Kind.</param>
	/// <param name="floor">Floor.</param>
	/// <param name="number">Number.</param>
	public void addRoomData(BaseMansionRoom roomData,ConstData.ROOM_KIND kind,int floor,int number){
		// This order must match _windowList and _shopInfoList: WEAPON uses entry 0 and SMITH uses
		// entry 5.
		ConstData.ROOM_KIND[] shopKinds = {
			ConstData.ROOM_KIND.WEAPON,
			ConstData.ROOM_KIND.ARMOR,
			ConstData.ROOM_KIND.TOOL,
			ConstData.ROOM_KIND.COMPOSITION,
			ConstData.ROOM_KIND.PAWN,
			ConstData.ROOM_KIND.SMITH,
		};
		GameObject window = null;
		ProductWindowInfo info = null;
		// House kinds match nothing here, so their ShopWindow and ShopInfo stay null.
		for(int i=0;i < _windowList.Count;i++){
			if(shopKinds[i] == kind){
				window = _windowList[i];
				info = _shopInfoList[i];
				break;
			}
		}
		roomData.ShopWindow = window;
		roomData.Floor = floor;
		roomData.Number = number;
		// In _enterObjectList, slot 0 holds the enter mover and slot 9 holds the
		// BuildEffectCreator.
		roomData.EnterMover = _enterObjectList[0].GetComponent<MansionEnterMover>();
		roomData.ShopInfo = info;
		roomData.EffectCreate = _enterObjectList[9].GetComponent<BuildEffectCreator>();
	}
	/// <summary>
	/// 入室ボタンをはじめとするボタンの管理Objectにアクセスする
	/// </summary>
	/// <param name="shop">Shop.</param>
	/// <param name="kind">Kind.</param>
	/// <param name="floor">Floor.</param>
	/// <param name="number">Number.</param>
	public void addAccessorData(GameObject shop,ConstData.ROOM_KIND kind,int floor,int number){
		// Each step returns early if the prefab lacks that accessor. In _enterObjectList, slot 1
		// is the enter button, slot 2 the level-up handler, slot 3 the max-level image, slot 4 the
		// touch area, slots 5 and 6 the level-up and move buttons, slot 7 the window image, slot 8
		// the time gauge, slot 10 the name image and slot 11 the MissionClear.
		addEnterData(shop);
		addLevelUpData(shop);
		addMoveData(shop);
		addWindowChanger(shop);
		addHouseData(shop,kind,floor,number);
	}

	private void addEnterData(GameObject shop){//入室ボタンが該当部屋にアクセスするためのデリゲードオブジェクト
		MansionEnterAccessor acce = shop.GetComponent<MansionEnterAccessor>();
		if(!acce)return;
		acce.EnterButton = _enterObjectList[1].GetComponent<MansionEnterButton>();
	}
	private void addLevelUpData(GameObject shop){//強化ボタンが該当部屋にアクセスするためのデリゲートオブジェクト
		MansionLevelUpAccessor acce = shop.GetComponent<MansionLevelUpAccessor>();
		if(!acce)return;
		acce.EnterLevelUp = _enterObjectList[2].GetComponent<EnterLevelUpButton>();
		acce.LevelUpMaxImage = _enterObjectList[3];
	}
	private void addMoveData(GameObject shop){//移動ボタンが該当部屋にアクセスするためのデリゲードオブジェクト
		MansionMoveAccessor acce = shop.GetComponent<MansionMoveAccessor>();
		if(!acce)return;
		acce.TouchArea = _enterObjectList[4].GetComponent<MoveTouchArea>();
	}
	private void addWindowChanger(GameObject shop){//中の画面を変更するためのオブジェクト
		MansionEnterWindowChanger window = shop.GetComponent<MansionEnterWindowChanger>();
		if(!window)return;
		window.EnterButton = _enterObjectList[1];
		window.LevelUpButton = _enterObjectList[5];
		window.MoveButton = _enterObjectList[6];
		window.TimeGauge = _enterObjectList[8];
		window.WindowImage = _enterObjectList[7].GetComponent<Image>();
		window.NameWindowImage = _enterObjectList[10].GetComponent<Image>();
	}
	private void addHouseData(GameObject shop,ConstData.ROOM_KIND kind,int floor,int number){
		// Only the three house kinds go on; shops stop here.
		if(kind != ConstData.ROOM_KIND.NORMAL_HOUSE && kind != ConstData.ROOM_KIND.BIG_HOUSE && kind != ConstData.ROOM_KIND.CELEB_HOUSE)return;
		MansionEnterCoinTime enterTime = _enterObjectList[8].transform.Find("TimeText").gameObject.GetComponent<MansionEnterCoinTime>();
		MissionClear clear = _enterObjectList[11].GetComponent<MissionClear>();
		RoomSaveData.RoomData data = RoomSaveData.Instance.searchRoomData(floor,number);
		MansionHouseRoom houseRoom = shop.GetComponent<MansionHouseRoom>();
		houseRoom.CoinAnimeCreate = _coinList[0].GetComponent<CoinAnimationCreator>();//コインエフェクト
		// A house with a save record resumes from its stored update time; without one, its coin
		// time starts now.
		houseRoom.UpdateTime = data != null ? data.UpdateTime : TimeTool.getNowUnixTime();//最終更新時刻
		houseRoom.EnterCoinTime = enterTime;
		houseRoom.MissionClearAccessor = clear;
		HouseCoinUpdator updater = _coinList[1].GetComponent<HouseCoinUpdator>();
		MenuMoneyCollectButton button = _coinList[2].GetComponent<MenuMoneyCollectButton>();
		updater.addHouse(houseRoom);
		button.addHouse(houseRoom);
	}
}
