/*
 * Return-stage tutorial. Its empty default button name enables all menu buttons.
 */
using UnityEngine;
public class GameTutorialReturnActor : BaseTutorialActor
{
	protected override int getTutorialKind ()
	{
		return (int)ConstData.TUTORIAL_BASE.RETURN;
	}
}
