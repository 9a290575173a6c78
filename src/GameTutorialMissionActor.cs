/*
 * Mission-stage tutorial that unlocks only menu buttons whose names contain MenuMissionButton.
 */
using UnityEngine;

public class GameTutorialMissionActor : BaseTutorialActor
{
	public override string getEnableButtonName ()
	{
		return "MenuMissionButton";
	}
	protected override int getTutorialKind ()
	{
		return (int)ConstData.TUTORIAL_BASE.MISSION;
	}
}
