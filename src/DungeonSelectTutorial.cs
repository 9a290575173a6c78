/*
 * Shows or hides tutorial arrows from the FirstEnterDungeon PlayerPrefs flag. While the flag is 0
 * or unset, arrow 0 appears at start and arrows can be toggled by index; once the flag is nonzero,
 * all arrows stay hidden.
 */
using UnityEngine;

public class DungeonSelectTutorial : MonoBehaviour
{
	public GameObject[] _tutorialArrows;//0ビルド　1マナの泉　2採掘場　3鍛冶屋

	void Start ()
	{
		// Any nonzero value counts as tutorial finished, and the default of 0 treats a missing key
		// as a first entry.
		if(PlayerPrefs.GetInt("FirstEnterDungeon", 0) != 0)
		{
			for(int i = 0; i < _tutorialArrows.Length; i++)
			{
				_tutorialArrows[i].SetActive(false);
			}
		}
		else{
			if(_tutorialArrows.Length >= 1 && _tutorialArrows[0] != null)
			{
				_tutorialArrows[0].SetActive(true);
			}
		}
	}

	public void ActivateArrows(int num)
	{
		if(PlayerPrefs.GetInt("FirstEnterDungeon", 0) == 0)
		{
			if(num < _tutorialArrows.Length)
			_tutorialArrows[num].SetActive(true);
		}
	}

	public void DeActivateArrows(int num)
	{
		if(PlayerPrefs.GetInt("FirstEnterDungeon", 0) == 0)
		{
			if(num < _tutorialArrows.Length)
			_tutorialArrows[num].SetActive(false);
		}
	}
}
