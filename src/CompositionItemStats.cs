/*
 * Holds a composed item's rank and fee, set in the Inspector and exposed read-only.
 */
using UnityEngine;

public class CompositionItemStats : MonoBehaviour {

	//合成品のランク表記用
	[SerializeField]
	int _compositionRank;
	//合成したときの手数料
	[SerializeField]
	int _compositionCost;
	public int CompositionRank{get{return _compositionRank;}}
	public int CompositionCost{get{return _compositionCost;}}
}
