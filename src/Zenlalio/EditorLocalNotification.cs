/*
 * No-op ILocalNotification: every method does nothing and permission always reads as granted, so
 * callers can use it without any native back end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zenlalio
{
	public class EditorLocalNotification : ILocalNotification
	{
		public EditorLocalNotification()
		{
		}

        public void Initialize()
        {
        }

        public bool IsNotificationPermitted()
        {
            return true;
        }

        public void OpenAppSetting()
        {
        }

		public void Register(int delayTime, string message, string title)
		{
       	}

        public void CancelAll()
        {
        }
    }
}
