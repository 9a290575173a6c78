/*
 * Base for one tutorial stage: executeTutorial shows the message object at the current step, and
 * each nextTutorial hides it, advances the step, and then either shows the next message or sets
 * FinishTutorial once the list runs out.
 */
using UnityEngine;
using System.Collections.Generic;
public abstract class BaseTutorialActor : MonoBehaviour
{
	public bool FinishTutorial{get{return _finishTutorial;}}
	protected bool 			_finishTutorial;
	[SerializeField]
	protected List<GameObject>	_messageManagerList;
	protected int				_tutorialCount;
	public virtual void executeTutorial()
	{
		_messageManagerList[_tutorialCount].SetActive(true);
	}
	public virtual void nextTutorial()
	{
		{
			var tutorialBase = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_TUTORIAL_BASE );
			// Steps are ignored once the saved progress has passed this stage's kind; with the
			// default kind -1, any saved value of 0 or more returns here.
			if( tutorialBase > getTutorialKind() )
			{
				return;
			}
		}
		_messageManagerList[_tutorialCount].SetActive( false );
		_tutorialCount ++;
		if( _tutorialCount >= _messageManagerList.Count )
		{
			_finishTutorial = true;
		}
		else
		{
			executeTutorial();
		}
	}
	protected virtual int getTutorialKind()
	{
		return ( -1 );
	}
	public virtual string getEnableButtonName()
	{
		return string.Empty;
	}
}
