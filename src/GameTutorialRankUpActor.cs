/*
 * Rank-up tutorial whose kind lies past END, so stage progress up to END never blocks its steps.
 */
using UnityEngine;

public class GameTutorialRankUpActor : BaseTutorialActor
{
	protected override int getTutorialKind ()
	{
		return (int)ConstData.TUTORIAL_BASE.END + 1;
	}
}
