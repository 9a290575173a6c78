/*
 * Handles the option screen's buttons: opening an external page, showing or hiding an in-app web
 * view with its header, sharing a screenshot, playing a rewarded video, and moving to the credit
 * scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class OptionButtonManager : MonoBehaviour
{
    [SerializeField]
    string _twitterWord = null;
    public GameObject SYTALORAppsHeader;
    public SYTALORAppsWebView webViewObject;

    public void clickGameInfoButton()
    {
        Application.OpenURL("https://www.studio-page.example/");
    }

    public void clickSytalorAppsButton()
    {
        SYTALORAppsHeader.SetActive(true);
        webViewObject.setVisible(true);
    }

    public void clickSytalorCloseButton()
    {
        SYTALORAppsHeader.SetActive(false);
        webViewObject.setVisible(false);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Pausing the app hides the header and the web view; nothing is done on resume.
        if (pauseStatus)
        {
            if(SYTALORAppsHeader != null)
            {
                SYTALORAppsHeader.SetActive(false);
                webViewObject.setVisible(false);
            }

        }
        else
        {

        }
    }

    // ツイートボタンを押した時
    public void clickTweetButton()
    {
        // Needs a CaptureAndShareImage component on this same object.
        GetComponent<CaptureAndShareImage>().Shoot();
    }

    // 動画広告を見る
    public void clickAdvertiseButton()
    {
        // The reward manager is looked up by object name on each click; when a reward is ready,
        // the video plays and this object is deactivated.
        AdfurikunMovieRewardManager adManager = GameObject.Find("AdfurikunMovieRewardManager").GetComponent<AdfurikunMovieRewardManager>();

        if (adManager.getRewardOK())
        {
            adManager.playMovieReward();
            gameObject.SetActive(false);
        }
    }

    // クレジットボタンを押した時
    public void clickCreditButton()
    {
        FadeManager.Instance.LoadLevel("CreditScene", 0.5f, 0.5f);
    }
}
