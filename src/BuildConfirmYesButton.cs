/*
 * Carries out a confirmed build. clickBuildConfirmYesButton removes the required materials from
 * the bag and charges the coin cost. It then marks the build as done in save data and either adds
 * a timed room or creates a new mansion floor, updates mission progress, pauses the music and
 * starts the build animation on the touch area. When the animation finishes it calls
 * callBackBuildRoomEffectEnd, which shows the completion dialog, clears and hides the touch area
 * and resumes the music.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildConfirmYesButton : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private BaseTempData _tempData;

	[SerializeField]
	private MissionClear _missionClear;

	[SerializeField]
	private GameObject _missionComplete;
	[SerializeField]
	private GameObject _buildComplete;

	[SerializeField]
	private BuildCompleteOKButton _buildCompOKButton;

	[SerializeField]
	private MansionFloorCreator _floorCreator;

	[SerializeField]
	private BuildTouchArea _touchArea;
	
	[SerializeField]
	private BagHandler _bagHandler;

	[SerializeField]
	private BackgroundCreator _backgroundCreator;

	private VisibleGameObject _visible;

	// 床のプレハブだけ特別
	private GameObject _floorObj;
	#endregion フィールド変数

	#region 関数
	private void Awake()
	{
		_visible = GetComponent<VisibleGameObject>();
		_floorObj = null;
	}

	public void clickBuildConfirmYesButton()
	{
		_touchArea.gameObject.SetActive(true);

		updateMaterialBag();

		BuildTempData data = _tempData as BuildTempData;
		PlayerStats.InstancePlayerStats.addCoin(-data.BuildData.Money);

		// Must run before startBuildAnimation, because in the floor case it creates the _floorObj
		// that the animation receives.
		updateSaveData();
		bool result = _missionClear.updateBuildClear(data.BuildData.DetailKind);
		// Handed to the OK button so the mission window opens when the completion dialog is
		// closed.
		_buildCompOKButton.MissionResult = result;

		BuildTouchRoomAccessor accessor = _touchArea.gameObject.GetComponent<BuildTouchRoomAccessor>();

		BGMManager.InstanceBGMManager.PauseBGM(true);
		// Rooms pass null and have their rent time reset; floors pass the floor object created in
		// updateSaveData.
		if(data.BuildData.DetailKind != ConstData.ROOM_KIND.FLOOR)
		{
			accessor.resetRentTime();
			accessor.startBuildAnimation(this, null);
		}
		else
		{
			accessor.startBuildAnimation(this, _floorObj);
		}
		
		_visible.changeVisible();
	}

	public void callBackBuildRoomEffectEnd()
	{
		_buildComplete.SetActive(true);

		_touchArea.deleteData(false);
		_touchArea.gameObject.SetActive(false);
		BGMManager.InstanceBGMManager.PauseBGM(false);
	}

	private void updateMaterialBag()
	{
		BuildTempData data = _tempData as BuildTempData;
		List<BuildData.BuildMaterialData> list = data.BuildData.MaterialList;
		for(int i = 0; i < list.Count; i++)
		{
			BuildData.BuildMaterialData mData = list[i];
			GameObject material = mData.Material;
			int num = mData.NeedNum;
			// Each material entry removes its NeedNum count from the material bag.
			_bagHandler.removeItem(material, ConstData.ITEM_KIND.MATERIAL, num, -1);
		}
	}

	private void updateSaveData()
	{
		BuildTempData data = _tempData as BuildTempData;
		int rank = data.Rank;
		int index = data.Index;

		BuildSaveData.BuildData bData = BuildSaveData.Instance.searchBuildData(rank, index);
		bData.Build = true;
		BuildSaveData.Instance.Save();

		int floor = data.Floor;
		int number = data.Number;
		ConstData.ROOM_KIND kind = data.BuildData.DetailKind;

		if(kind != ConstData.ROOM_KIND.FLOOR)
		{
			// Floor and Number in the temp data are 0-based, but the room record uses 1-based
			// values: floor 0, number 2 is saved as 1, 3. The expiry time is the current Unix time
			// plus TimeSpace.
			RoomSaveData.Instance.createRoomData(floor + 1, number + 1, 1, kind, TimeTool.getNowUnixTime() + data.TimeSpace);
			RoomSaveData.Instance.Save();
		}
		else
		{
			// The stored floor count is increased by one, and createFloor receives one more than
			// that. For example, a stored 3 becomes 4, createFloor gets 5, and the floor is named
			// "MansionFloor4".
			int floorNum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR);
			floorNum += 1;
			Debug.Log("floorNum:"+floorNum);
			_floorObj = _floorCreator.createFloor(data.BuildData.RoomObject, floorNum + 1, "MansionFloor"+floorNum, true);
			_floorObj.transform.SetSiblingIndex(2);
			// Entranceを変更
			_floorCreator.changeEntrance(floorNum);
			PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, floorNum);
			_backgroundCreator.addBackground();
		}
	}
	#endregion 関数
}
