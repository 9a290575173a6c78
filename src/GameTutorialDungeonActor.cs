/*
 * Dungeon-stage tutorial that unlocks only menu buttons whose names contain MenuDungeonButton.
 */
using UnityEngine;

public class GameTutorialDungeonActor : BaseTutorialActor
{
	public override string getEnableButtonName ()
	{
		return "MenuDungeonButton";
	}
	
	protected override int getTutorialKind ()
	{
		return (int)ConstData.TUTORIAL_BASE.DUNGEON;
	}
}
