/*
 * Blinks its Image every half second, and when clicked switches the scene out of title view.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleStartButton : MonoBehaviour 
{
	[SerializeField]
	private TitleVisibleChanger _titleVisible;

	[SerializeField]
	private Image _image;

	public void clickTitleStartButton()
	{
		_titleVisible.changeVisibleInTitle(false);
	}

	private float _spendTime;

	private bool _viewState = true;
	public void Update () 
	{
	    _spendTime += Time.deltaTime;

        // Each time half a second builds up, enabled takes _viewState, so the first toggle shows
        // the image and the next hides it.
        if (_spendTime >= 0.5f)
        {
            _image.enabled = _viewState;
            _viewState = !_viewState;
            _spendTime = 0;
        }
	}
}
