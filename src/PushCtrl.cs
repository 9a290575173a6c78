/*
 * Keeps one persistent PushCtrl across scenes. It schedules a local notification when the app is
 * paused and cancels all notifications on resume. InstancePushCtrl finds the object in the scene
 * on first access and caches it.
 */
using UnityEngine;


public class PushCtrl : MonoBehaviour {
    private static PushCtrl _instancePushCtrl;

    public static PushCtrl InstancePushCtrl 
    {
        get
        {
            if (_instancePushCtrl == null)
            {
                _instancePushCtrl = (PushCtrl) FindObjectOfType(typeof(PushCtrl));
                if (_instancePushCtrl == null)
                {
                    Debug.LogError(typeof(PushCtrl) + "is nothing");
                }
            }
            return _instancePushCtrl;
        }
    }

	public void Awake () {
        // A duplicate from a later scene load destroys its own GameObject, so the first instance
        // survives.
        if (this != InstancePushCtrl)
        {
            Destroy(this.gameObject);
            return;
        }

		DontDestroyOnLoad( this.gameObject );

        UniLocalNotification.Initialize();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void registerNotifications()
	{
		UniLocalNotification.Initialize();
	}

	public void SetNotification( string message, int delayTime, int badgeNumber = 1 )
	{
	}

	void OnApplicationPause( bool isPause )
	{
		if ( isPause )
		{
			// Nothing is scheduled while a DungeonCtrl exists.
			if ( FindObjectOfType<DungeonCtrl>() != null )
			{
				return;
			}

			// Requires a positive heal time and the notice setting still at 1, its seeded default.
			// HEAL_COMPLETE_TIME is passed as the delay.
			if( PlayerStats.HEAL_COMPLETE_TIME > 0 && PlayerPrefs.GetInt(DataKey.DATAKEY_INT_NOTICE) == 1 )
			{
                UniLocalNotification.Register(PlayerStats.HEAL_COMPLETE_TIME , "たいりょく が ぜんかいふく した!" , "勇者のマンション");
			}
		}else{
            UniLocalNotification.CancelAll();
		} 
	}
}
