/*
 * Implements ILocalNotification by calling Java methods on the current Unity activity. Initialize
 * caches the activity, so it must run before Register or CancelAll.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Zenlalio {
	public class AndroidLocalNotification : ILocalNotification {

		private AndroidJavaClass _unityPlayer;
		private AndroidJavaObject _activity;

		public AndroidLocalNotification()
		{
		}

		public void Initialize()
		{
			_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_activity = _unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			_activity.Call("RegisterNotifications");
		}

		public bool IsNotificationPermitted()
		{
			//軽く調べた感じだとAndroidはこれを使う必要ＮＧ
			return true;
		}

		public void OpenAppSetting()
		{
		}

		public void Register(int delayTime, string message, string title)
		{
			// Sends the message, the title, two fixed flags, the delay and a fixed 1 to the
			// activity's SetNotification, in that order.
			_activity.Call("SetNotification",message,title,false,true,delayTime,1);
		}

		public void CancelAll()
		{
			_activity.Call("CancelAll");
		}
	}
}
