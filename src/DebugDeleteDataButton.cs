/*
 * Debug reset of all saved progress. It clears every PlayerPrefs key and writes back a fixed set
 * of starting values such as coins, HP, floor 1 and the current time for rent creation. It then
 * calls Delete on six save-data singletons and removes their files, re-initializes each bag in
 * _bagList, and finally resets the player's rank to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugDeleteDataButton : MonoBehaviour 
{
	[SerializeField] List<BagList> _bagList = null;

	public void clickDeleteDataButton()
	{
		// ※PlayerPrefsの全削除。
		UnityEngine.PlayerPrefs.DeleteAll();
		// だいたいの初期値はPlayerStatsに保存されてるので
		// 要素の追加が忘れないように。
		UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, ConstData.NUM_INIT_GOLD);
		UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP,20);
		UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR,1);
		UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_SOUND,0);
		UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_NOTICE,1);
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, TimeTool.getNowUnixTime());
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_START_EQUIPMENT, 0);
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL, 1);
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_ACHIEVEMENT, 0);
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_VIEW_TITLE, 0);
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_TUTORIAL_BASE, 0);
        UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_TUTORIAL_RANK, 0);

		// 建築情報/装備情報の完全削除
		BuildSaveData.Instance.Delete();
		EquipmentSaveData.Instance.Delete();
		MissionSaveData.Instance.Delete();
		RoomSaveData.Instance.Delete();
		ToolItemSaveData.Instance.Delete();
		AchievementSaveData.Instance.Delete();

		// ファイルを確実に削除
		string[] saveDatas = new string[] 
		{ 
			"BuildSaveData", 
			"EquipmentSaveData", 
			"MissionSaveData", 
			"RoomSaveData", 
			"ToolItemSaveData" ,
			"AchievementSaveData" 
		};
		for (int i = 0; i < saveDatas.Length; i++)
		{
			// File.Delete does not throw when a file is already absent, so a missing save file
			// does not stop the reset.
			System.IO.File.Delete(SaveDataAssistant.GetSaveFilePath(saveDatas[i]));
		}

        // バッグの中身完全削除
        for (int i = 0; i < _bagList.Count; i++)
		{
			// Only bags assigned in _bagList are reset through initBagList.
			_bagList[i].initBagList();
		}

		PlayerStats.InstancePlayerStats.rankReset(1);
		PlayerStats.InstancePlayerStats.addCoin(0);
	}
}
