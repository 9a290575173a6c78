/*
 * Closes the credits by fading back to MansionScene through FadeManager.
 */
using UnityEngine;

public class CreditCloseButton : MonoBehaviour 
{
	public void clickCloseButton()
	{
        FadeManager.Instance.LoadLevel("MansionScene", 0.5f, 0.1f);
	}
}
