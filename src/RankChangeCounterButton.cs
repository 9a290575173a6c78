/*
 * One digit of the rank counter. It cycles 0–9 in both directions and recolors every counter digit
 * after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankChangeCounterButton : MonoBehaviour 
{
	[SerializeField] private Text _digitText = null;
	[SerializeField] private RankChangeCounterOver _counterOver = null;

    public void clickCounterUpButton()
    {
        int num = int.Parse(_digitText.text);
        num++;
        // 9 plus one wraps to 0, and the down button wraps 0 to 9.
        if (num >= 10)
        {
            num = 0;
        }
        _digitText.text = num.ToString();

        changeColor();
    }

    public void clickCounterDownButton()
    {
        int num = int.Parse(_digitText.text);
        num--;
        if (num < 0)
        {
            num = 9;
        }
        _digitText.text = num.ToString();

        changeColor();
    }

	private void changeColor()
	{
		int isOver = _counterOver.isRankOver();
		// Both 1 (too high) and 2 (zero) color the digits red.
		_counterOver.changeCounterColor(isOver > 0 ? true : false);
    }
}
