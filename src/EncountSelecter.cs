/*
 * Picks an encounter type for a dungeon area by weighted random choice. Each of nine inspector-set
 * weight arrays belongs to one area index from 0 to 8. SelectEncounter routes the area number to
 * its array, and Choose walks the cumulative weights to return a slot index, which becomes the
 * encounter number.
 */
using UnityEngine;

public class EncountSelecter : MonoBehaviour
{

	/// <summary>
	/// The slot order, as labelled, is monster, treasure chest, merchant, priest and nothing, so
	/// the returned encounter number is the position in this order.
	/// </summary>
	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight1;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight2;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight3;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight4;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight5;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight6;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight7;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight8;

	[SerializeField, Space(10), NamedArray(new string[] {
		"モンスター率",
		"宝箱率",
		"商人率",
		"僧侶率",
		"なにもない率"
	})]
	public float[]
		SelectWeight9;


	/// <summary>
	/// An area number outside 0–8 matches no case and returns 0, the first slot.
	/// </summary>
	public int SelectEncounter(int CurrentAreaNum)
	{
		int encounterNum = 0;

		switch(CurrentAreaNum)
		{
		case 0:
			// Choose only ever returns whole numbers, so RoundToInt just converts the float to an
			// int.
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight1));
			break;
		case 1:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight2));
			break;
		case 2:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight3));
			break;
		case 3:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight4));
			break;
		case 4:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight5));
			break;
		case 5:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight6));
			break;
		case 6:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight7));
			break;
		case 7:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight8));
			break;
		case 8:
			encounterNum = Mathf.RoundToInt(Choose(SelectWeight9));
			break;
		}

		return encounterNum;
	}

	// Ref: https://defold.com/ext/weighted-random/
	// Parameters:
	//   probs:  the weights (can add up to anything)
	// Returns:  an index in the range 0 .. probs.Length - 1,
	// depending on the probabilities.
	float Choose(float[] probs)
	{
    
		float total = 0;

		// Get the sum of all weights
		foreach (float elem in probs) { total += elem; }

		// Pick a random spot in that range
		float randomPoint = Random.value * total;

		// Go thru the weights; as soon as cumulative weight reaches
		// that random spot, choose its index.
		for(var i= 0; i < probs.Length; i++)
		{
			// Example: weights {2,1,1} give a total of 4. With Random.value 0.6, randomPoint is
			// 2.4. Since 2.4 is not below 2, it drops to 0.4, which is below 1, so index 1 is
			// returned.
			if(randomPoint < probs[i])
			{
				return i;
			}
			else
			{
				randomPoint -= probs[i];
			}
		
		}

		// Reached when randomPoint never drops below a weight, for example when Random.value is
		// exactly 1 or when all weights are zero, so the last index is returned. An empty array
		// yields -1.
		return probs.Length - 1;
	}

}
