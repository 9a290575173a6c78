/*
 * Forwards a request to re-initialize notifications to the shared PushCtrl.
 */
using UnityEngine;

public class PushManager : MonoBehaviour 
{
	public void registerPushCtrl()
	{
		PushCtrl.InstancePushCtrl.registerNotifications();
	}
}
