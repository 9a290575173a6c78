/*
 * Resets its digit text to the inspector's starting number whenever it is disabled, so the counter
 * reopens at that value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConfirmCounterDigit : MonoBehaviour
{
    [SerializeField]
    private int _initNumber;
    private Text _digitText;

    private void Awake()
    {
        _digitText = GetComponent<Text>();
    }

    private void OnDisable()
    {
        _digitText.text = _initNumber.ToString();
    }
}
