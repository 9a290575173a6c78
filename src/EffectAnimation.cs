/*
 * Plays one named Animator state on an effect object, either when the object is enabled or when
 * startEffectAnimation is called, and keeps start and end flags that other code can poll.
 * endEffectAnimation marks the end and, when _destoryOK is set, destroys the whole GameObject.
 * OnDisable clears all three flags, so an object that is disabled and re-enabled can play again.
 */
using UnityEngine;
using System.Collections;

public class EffectAnimation : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private string _animeName;

    [SerializeField]
    private bool _enableStart = true;

    [SerializeField]
    private bool _destoryOK = true;
    [SerializeField]
    private float _randomTime;
    /// <summary>
    /// Delay in seconds before playing on enable. Exactly 0 plays within the same OnEnable call.
    /// </summary>
    [SerializeField]
    private float _startSpaceTime;

    private bool _onceAnimation;
    private bool _startAnimation;
    private bool _endAnimation;
    private bool _once;

    public bool OnceAnimation
    {
        set{
            _onceAnimation = value;
        }
    }


    /// <summary>
    /// Without a start delay the animation plays at once. With a delay it waits first. With
    /// _onceAnimation set, _once then blocks replays until OnDisable.
    /// </summary>
    void OnEnable()
    {
        if ( _enableStart && !_once )
        {
            if ( _startSpaceTime == 0f )
            {
                _animator.Play(_animeName);
                _startAnimation = true;
            }else{
                // _startAnimation stays false until the delay has passed.
                StartCoroutine("startEffectCoroutine");
            }

            if ( _onceAnimation )
            {
                _once = true;
            }
        }
    }

    IEnumerator startEffectCoroutine()
    {
        yield return new WaitForSeconds(_startSpaceTime);
        _animator.Play(_animeName);
        if ( _onceAnimation )
        {
            _once = true;
        }
        _startAnimation = true;
    }

    /// <summary>
    /// Plays unless a one-shot has already played. _once is set even when the play was skipped.
    /// </summary>
    public void startEffectAnimation()
    {
        if ( !_once )
        {
            _animator.Play(_animeName);
            _startAnimation = true;
        }

        if ( _onceAnimation )
        {
            _once = true;
        }
    }

    public void endEffectAnimation()
    {
        if ( _destoryOK )
        {
            DestroyObject( this.gameObject );
        }

        // Set even when the GameObject is being destroyed, since the destroy takes effect later
        // rather than within this call.
        _endAnimation = true;
        _startAnimation = false;
    }

    public bool isStartAnimation()
    {
        return _startAnimation;
    }

    public bool isEndAnimation()
    {
        return _endAnimation;
    }

    void OnDisable()
    {
        _startAnimation = false;
        _endAnimation = false;
        _once = false;
    }
}
