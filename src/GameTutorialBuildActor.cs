/*
 * Build-stage tutorial that locks or unlocks two buttons for the step being left before each
 * advance, then hands the advance itself to the base logic.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameTutorialBuildActor : BaseTutorialActor
{
	[SerializeField]
	private Button	_buildableCloseButton;
	private Button _buildHouseButton;
	public Button BuildHouseButton
	{
		set{ _buildHouseButton = value; }
	}
	public override void nextTutorial ()
	{
		{
			var tutorialBase = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_TUTORIAL_BASE );
			if( tutorialBase > getTutorialKind() )
			{
				return;
			}
		}
		// _tutorialCount is checked before the base increment, so the close button stays locked
		// only while leaving step 0 and the build-house button is locked only while leaving step
		// 4.
		if( _tutorialCount == 0 )
		{
			_buildableCloseButton.interactable = false;
		}
		else
		{
			_buildableCloseButton.interactable = true;
		}
		if( _tutorialCount == 4 )
		{
			_buildHouseButton.interactable = false;
		}
		else
		{
			_buildHouseButton.interactable = true;
		}
		base.nextTutorial ();
	}
	public override string getEnableButtonName()
	{
		return "MenuBuildButton";
	}
	protected override int getTutorialKind ()
	{
		return (int)ConstData.TUTORIAL_BASE.BUILD;
	}
}
