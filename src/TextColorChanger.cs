/*
 * Sets a Text's color by the names White or Red; any other name leaves the color as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorChanger : MonoBehaviour {

	public static void changeColor(Text text,string colorName){
		switch(colorName){
			case "White":text.color = Color.white;break;
			case "Red":text.color = Color.red;break;
		}
	}
}
