/*
 * Static front over one ILocalNotification, which is always the Android implementation here.
 * Initialize must run first, since every other method calls through the field, and each Initialize
 * call replaces the previous instance.
 */
using UnityEngine;
using Zenlalio;

public class UniLocalNotification
{
	private static ILocalNotification notification;

	public static void Initialize()
	{
		notification = new AndroidLocalNotification();
		notification.Initialize();
	}

	public static bool IsLocalNotificationPermitted()
	{
		return notification.IsNotificationPermitted();
	}

	public static void OpenAppSetting()
	{
		notification.OpenAppSetting();
	}

	public static void Register(int delayTime, string message, string title = "")
	{
		notification.Register(delayTime, message, title);
	}

	public static void CancelAll ()
    {
        notification.CancelAll();
    }
}
