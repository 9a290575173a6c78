/*
 * Static helpers for Unix time in whole seconds.
 */
using System;
using UnityEngine;

public class TimeTool : MonoBehaviour
{
	private static readonly DateTime _unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	public static int getNowUnixTime()
	{
		DateTime now = System.DateTime.Now;
		now = now.ToUniversalTime();
		double timestamp = now.Subtract(_unixEpoch).TotalSeconds;
		// The cast drops the fractional seconds.
		return (int)timestamp;
	}
	
	public static int getTimeProgress()
	{
		// A missing key reads as 0, so the result is then the whole current Unix time.
		int lastTime = PlayerPrefs.GetInt("LastUnitTime");
		int nowTime = getNowUnixTime();
		return ( nowTime - lastTime );
	}

}
