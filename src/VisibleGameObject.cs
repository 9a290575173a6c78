/*
 * Applies a fixed visibility switch: changeVisible activates every object in one list and
 * deactivates every object in the other, and objects can be added to either list at runtime.
 */
using UnityEngine;
using System.Collections.Generic;
public class VisibleGameObject : MonoBehaviour
{
	[SerializeField]
	private List<GameObject>	_visibleList = new List<GameObject>();
	[SerializeField]
	private List<GameObject>	_disableList = new List<GameObject>();
	public void changeVisible()
	{
		for( var i = 0 ; i < _visibleList.Count ; ++ i )
		{
			_visibleList[ i ].SetActive( true );
		}
		// The disable pass runs second, so an object in both lists ends up inactive.
		for( var i = 0 ; i < _disableList.Count ; ++ i )
		{
			_disableList[ i ].SetActive( false );
		}
	}
	public void addVisibleObject( GameObject obj )
	{
		_visibleList.Add( obj );
	}
	public void addDisableObject( GameObject obj )
	{
		_disableList.Add( obj );
	}
}
