/*
 * Abstract base for menu buttons that are interactable only while the current value of
 * State.getState() matches one of the states a subclass registered; changeButtonEnable applies
 * that check to the Button component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public abstract class BaseButton : MonoBehaviour
{
	/// <summary>
	/// Duplicate registrations are kept, and removeEnableState drops only the first matching entry.
	/// </summary>
	private List<int> _stateList = new List<int> ();
	public abstract void handleButton();
	protected void addEnableState( int state )
	{
		_stateList.Add( state );
	}
	protected void removeEnableState( int state )
	{
		_stateList.Remove( state );
	}
	public IEnumerator changeButtonEnable()
	{
		var button = gameObject.GetComponent<Button>();
		if( isEnableState() )
		{
			button.interactable = true;
		}
		else
		{
			button.interactable = false;
		}
		yield return new WaitForSeconds( 0 );
	}
	public bool isEnableState()
	{
		var state = (int)State.getState();
		for( var i = 0 ; i < _stateList.Count ; ++ i )
		{
			if( state == _stateList[i] )
			{
				return true;
			}
		}
		return false;
	}
}
