using UnityEngine;

public class MansionViewAdvertise : MonoBehaviour
{
    [SerializeField] private float HP_PERCENTAGE; // HP削減率

    [SerializeField] private GameObject  _advertiseButton; // 広告ボタン

    void OnEnable()
    {
        // Ratio as a percentage; 30 of 120 HP gives 25. A max HP of 0 gives infinity or NaN, which
        // never shows the button.
        float percentage = PlayerStats.PLAYER_CURRENT_HP/(float)PlayerStats.PLAYER_MAX_HP * 100f;

        AdfurikunMovieRewardManager adMov = GameObject.Find( "AdfurikunMovieRewardManager" ).GetComponent<AdfurikunMovieRewardManager>();

        // Shown while HP is low and a movie is ready, hidden again otherwise.
        _advertiseButton.gameObject.SetActive( HP_PERCENTAGE > percentage && adMov.getRewardOK() );
    }
}
