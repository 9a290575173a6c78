/*
 * Switches between two object groups. Objects in _titleViewList get the given visibility and those
 * in _nonTitleViewList the opposite, so the two groups always end in opposite states.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleVisibleChanger : MonoBehaviour 
{

	public void changeVisibleInTitle( bool visible )
	{
		for (int i = 0; i < _titleViewList.Count; i++)
		{
			_titleViewList[i].SetActive(visible);
		}
		for (int i = 0; i < _nonTitleViewList.Count; i++)
		{
			_nonTitleViewList[i].SetActive(!visible);
		}
	}

	[SerializeField]
	private List<GameObject> _titleViewList;

	[SerializeField]
	private List<GameObject> _nonTitleViewList;
}
