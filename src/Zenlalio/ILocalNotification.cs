/*
 * Contract for local notifications, implemented by the Android and editor classes and called
 * through UniLocalNotification.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Zenlalio
{
    public interface ILocalNotification
	{
		void Initialize();

		bool IsNotificationPermitted();

		void OpenAppSetting();

		void Register(int delayTime, string message, string title);

        void CancelAll();	
	}
}
