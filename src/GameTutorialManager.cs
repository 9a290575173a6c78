/*
 * Runs the tutorial stages in order: Start reads saved progress, waits out any fade, enables only
 * the menu button named for the current stage, runs that stage's actor and waits for
 * FinishTutorial, then saves the next stage index, stopping at END. rankUpTutorial runs the last
 * actor in the list once and records completion under a separate key. Awake turns the object off
 * when the saved title flag is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameTutorialManager : MonoBehaviour
{
	[SerializeField]
	private List<Button>		_menuButtonList;
	[SerializeField]
	private List<BaseTutorialActor>	_tutorialList;
	private void Awake()
	{
		var viewTitle = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_VIEW_TITLE );
		if( viewTitle == 0 )
		{
			gameObject.SetActive( false );
		}
	}
	private IEnumerator Start ()
	{
		var tutorialBase = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_TUTORIAL_BASE );
		while( true )
		{
			Debug.Log( "tutorialBase:" + tutorialBase );
			if( tutorialBase >= (int)ConstData.TUTORIAL_BASE.END )
			{
				yield break;
			}
			if( FadeManager.Instance.isFading )
			{
				yield return null;
				continue;
			}
			Debug.Log( "通ったtutorialBase:" + tutorialBase );
			// 特定のボタンだけ反応させる
			changeEnableButton( _tutorialList[tutorialBase].getEnableButtonName() );
			_tutorialList[ tutorialBase ].executeTutorial();
			yield return new WaitUntil
			(
				() =>
				{
					// The lambda captures tutorialBase, but the value changes only after the wait
					// ends, so it keeps polling the actor that was started.
					return _tutorialList[ tutorialBase ].FinishTutorial;
				}
			);
			tutorialBase ++;
			PlayerPrefs.SetInt( DataKey.DATAKEY_INT_TUTORIAL_BASE, tutorialBase );
		}
	}
	public void rankUpTutorial()
	{
		var tutorialRank = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_TUTORIAL_RANK );
		if( tutorialRank >= 1 )
		{
			return;
		}
		StartCoroutine( "tutorialRankUpCoroutine" );
	}
	private IEnumerator tutorialRankUpCoroutine()
	{
		var rankUpIndex = ( _tutorialList.Count - 1 );
		changeEnableButton( _tutorialList[ rankUpIndex ].getEnableButtonName() );
		_tutorialList[ rankUpIndex ].executeTutorial();
		yield return new WaitUntil
		(() =>
 			{
			return _tutorialList[ rankUpIndex ].FinishTutorial;
			}
		);
		PlayerPrefs.SetInt( DataKey.DATAKEY_INT_TUTORIAL_RANK, 1 );
	}
	private void changeEnableButton( string bName )
	{
		for( var i = 0 ; i < _menuButtonList.Count ; ++ i )
		{
			var button = _menuButtonList[i];
			// Matching is by substring of the GameObject name, so an empty name (the base default)
			// enables every button.
			if( button.name.Contains( bName ) )
			{
				button.interactable = true;
			}
			else
			{
				button.interactable = false;
			}
		}
	}
}
