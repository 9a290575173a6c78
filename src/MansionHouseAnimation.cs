/*
 * Plays the configured Animator state after a random delay between 0 and _startMaxTime, so each
 * instance starts at its own offset.
 */
using UnityEngine;
using System.Collections;

public class MansionHouseAnimation : MonoBehaviour {

    [SerializeField]private Animator _animation;
    [SerializeField]private string _animeName;
    [SerializeField]private float _startMaxTime;
    private float _spendTime;
    private float _startTime;

    private void Start(){
        _spendTime = 0f;
        _startTime = UnityEngine.Random.Range(0f,_startMaxTime);
        StartCoroutine("StartAnimation");
    }

    /// <summary>
    /// _spendTime is not reset, so after a resume where the delay has already passed the state
    /// plays on the first frame.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus){
        if(!pauseStatus){
            StartCoroutine("StartAnimation");
        }
    }

    private IEnumerator StartAnimation(){
        while(true){
            _spendTime += Time.deltaTime;
            if(_spendTime < _startTime){
                yield return null;
                continue;
            }
            _animation.Play(_animeName);
            break;
        }
    }
}
