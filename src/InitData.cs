/*
 * Seeds PlayerPrefs with starting values, using the stored game version as a guard. A missing
 * version key reads as 0, which is below 100. So initVersion100 writes every default, and then the
 * version is set to 100 so later launches skip it.
 */
using UnityEngine;

public class InitData : MonoBehaviour 
{
    // Use this for initialization
    void Awake () 
    {
	    var versionInt = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_GAME_VERSION );
	    if ( versionInt < 100 )
	    {
			initVersion100();
			PlayerPrefs.SetInt( DataKey.DATAKEY_INT_GAME_VERSION, 100 );
	    }
	}

	public void allClearData()
	{
		// After DeleteAll the version reads 0, so the check below always reseeds the defaults.
		PlayerPrefs.DeleteAll();
		
		var versionInt = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_GAME_VERSION );
		if ( versionInt < 100 )
		{
			initVersion100();
			PlayerPrefs.SetInt( DataKey.DATAKEY_INT_GAME_VERSION, 100 );
		}
	}


	private void initVersion100() 
	{
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, 1);
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, ConstData.NUM_INIT_GOLD);
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP, 20);
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, 1);//現在いるフロア
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_SOUND, 1);
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_NOTICE, 1);
	    // The save's creation time, stored as Unix seconds.
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, TimeTool.getNowUnixTime());
		PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_ACHIEVEMENT, 0);
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_START_EQUIPMENT, 0);
	    PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL, 1);

		PlayerPrefs.SetInt(DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM, 0 );
		PlayerPrefs.SetInt(DataKey.DATAKEY_INT_ACHIEVE_ENEMY_NUM, 0 );

		PlayerPrefs.SetInt( DataKey.DATAKEY_INT_VIEW_TITLE, 0 );

		PlayerPrefs.SetInt( DataKey.DATAKEY_INT_TUTORIAL_BASE, 0 );
		PlayerPrefs.SetInt( DataKey.DATAKEY_INT_TUTORIAL_RANK, 0 );
  }

}
