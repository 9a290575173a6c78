/*
 * Reads the rank counter digits as one number and judges it against the mission rank count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankChangeCounterOver : MonoBehaviour
{
	[SerializeField] private List<Text> _counterTextList = null;
	[SerializeField] private MissionRankList _missionList = null;
	
	// 超えたか判定 0超えてない。1超えてる 2は0なので
	public int isRankOver()
	{
		int counterNum = calcCounterNum();
		if(counterNum <= 0)
		{
			return 2;
		}

		int missionNum = _missionList.getMissionCount();
		// Rank may be at most one past the mission count: with a count of 5, a counter of 6
		// returns 0 and 7 returns 1.
		if(missionNum+1 <counterNum)
		{
			return 1;
		}

		return 0;
	}

	// 文字色
	public void changeCounterColor(bool over)
	{
		string color = over ? "Red" : "White";
		for(int i=0; i < _counterTextList.Count; i++)
		{
			TextColorChanger.changeColor(_counterTextList[i],color);
		}
	}

	public int getCounterNum()
	{
		return calcCounterNum();
	}

	private int calcCounterNum()
	{
		if(_counterTextList.Count <= 0)
		{
			return 1;
		}

		int count = 0;
		for(int i=0; i< _counterTextList.Count; i++)
		{
			int num = int.Parse(_counterTextList[i].text);
			// Index 0 is the ones digit, so texts "3" and "1" give 3 + 1×10 = 13.
			count += num*(int)Mathf.Pow(10.0f, (float)i );
		}

		return count;
	}
}
