/*
 * When enabled, shows the ad button if the player's HP percentage is below the set threshold and
 * the reward-ad manager reports an ad is ready.
 */
using UnityEngine;

public class MansionViewAdvertise : MonoBehaviour
{
    [SerializeField] private float HP_PERCENTAGE; // HP削減率

    [SerializeField] private GameObject  _advertiseButton; // 広告ボタン

    void OnEnable()
    {
        // The cast to float avoids integer division. For example, 30 out of 120 HP gives 25, which
        // shows the button when the threshold is 50.
        float percentage = PlayerStats.PLAYER_CURRENT_HP/(float)PlayerStats.PLAYER_MAX_HP * 100f;

        AdfurikunMovieRewardManager adMov = GameObject.Find( "AdfurikunMovieRewardManager" ).GetComponent<AdfurikunMovieRewardManager>();

        if( HP_PERCENTAGE > percentage && adMov.getRewardOK() )
        {
            // Only ever turns the button on. This code never hides it again.
            _advertiseButton.gameObject.SetActive( true );
        }
    }
}
