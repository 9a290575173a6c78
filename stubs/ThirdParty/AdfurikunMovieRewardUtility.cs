// Stand-in for the reward-movie ad service's utility component. No movie is served here: once initialised it
// reports PREPARE_SUCCESS to the source object on the next frame; playMovieReward reports START, then FINISH and
// CLOSE when the movie's length has passed, and gets the next movie ready. Reports go as
// SendMessage("MovieRewardCallback", ArrayList{(int)status, appId, key}).
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { PREPARE_SUCCESS, START, FINISH, NONE, CLOSE }

    [SerializeField] private string _appId = "stand-in";
    [SerializeField] private float _movieSeconds = 1f;
    private GameObject _source;
    private bool _initialized, _ready;

    public void initializeMovieReward()
    {
        _initialized = true;
        StartCoroutine(prepare());
    }

    public void setMovieRewardSrcObject(GameObject source) => _source = source;

    public void playMovieReward()
    {
        if (!_ready) { report(ADF_MovieStatus.NONE); return; }
        _ready = false;
        StartCoroutine(play());
    }

    private IEnumerator prepare()
    {
        yield return null;
        if (!_initialized) yield break;
        _ready = true;
        report(ADF_MovieStatus.PREPARE_SUCCESS);
    }

    private IEnumerator play()
    {
        report(ADF_MovieStatus.START);
        yield return new WaitForSeconds(_movieSeconds);
        report(ADF_MovieStatus.FINISH);
        report(ADF_MovieStatus.CLOSE);
        yield return prepare();
    }

    private void report(ADF_MovieStatus status)
    {
        if (_source != null) _source.SendMessage("MovieRewardCallback", new ArrayList { (int)status, _appId, "stand-in" }, SendMessageOptions.DontRequireReceiver);
    }
}
