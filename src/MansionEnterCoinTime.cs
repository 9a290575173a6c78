/*
 * Shows a countdown in seconds as mm:ss. Update lowers the count by one for each full second of
 * frame time that accumulates. The count stops at zero, and setCoinTime restarts it from a new
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MansionEnterCoinTime :MonoBehaviour {
    private Text _text;
    private int _remainTime;
    private float _spendTime;

    private void Awake() {
        _text = GetComponent<Text>();
        _remainTime = 0;
        _spendTime = 0f;
    }

    private void Update() {
        _spendTime += Time.deltaTime;

        if(_spendTime >= 1f) {
            // Subtracting 1 instead of resetting to zero keeps the fractional remainder, so the
            // ticks do not drift.
            _spendTime -= 1f;

            _remainTime--;
            _remainTime = _remainTime <= 0 ? 0 : _remainTime;
            updateText(_remainTime);
        }
    }

    public void setCoinTime(int time) {
        _remainTime = time;
        _spendTime = 0f;
        updateText(time);
    }

    private void updateText(int time) {
        // For example, 125 seconds gives minute 2 and second 5, displayed as "02:05". Times of 100
        // minutes or more show three or more minute digits.
        int minute = time / 60;
        int second = time % 60;

        _text.text = string.Empty;

        if(minute < 10)
            _text.text += "0";

        _text.text += minute.ToString() + ":";

        if(second < 10)
            _text.text += "0";

        _text.text += second.ToString();
    }
}
