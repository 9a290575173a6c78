/*
 * Pushes this object's dungeon number and rank settings into the assigned selecter, then activates
 * it.
 */
using UnityEngine;

public class AreaRankSetting : MonoBehaviour {


	public DungeonAreaSelecter _mySelecter;
	public int DungeonNum;
	public int[] RankSetting;


	public void SetRankSetting()
	{
		_mySelecter.SetDungeonNum (DungeonNum);
		_mySelecter.ActivateStartButton (RankSetting);
		_mySelecter.ActivateSelecter (true);
	}

}
