/*
 * Plays the level-up build effect: it turns on the menu guard, starts two animations on the room
 * with a hammer sound, waits until both report back, then shows the completion window, removes the
 * guard and resumes the BGM.
 */
using UnityEngine;
using System.Collections;

public class BuildLevelUpEffect : MonoBehaviour {

    [SerializeField]private GameObject _completeWindow;
    [SerializeField]private GameObject _menuGuard;

    public void startBuildEffect(BaseMansionRoom room){
        _menuGuard.SetActive(true);
        StartCoroutine(startBuildEffectCoroutine(room));
    }
    private IEnumerator startBuildEffectCoroutine(BaseMansionRoom room){
        int finishedCount = 0;
        Debug.Log("エフェクトスタート:");
        room.StartCoroutine(room.createBuildEffectAnimation((int r) => { finishedCount++; },3f,2f,false));
        room.StartCoroutine(room.createBuildOldmanAnimation((int r) => { finishedCount++; },3f,false));
        SoundManager.Instance.ManagerSE.playSoundEffect("tonkachi");
        Debug.Log("エフェクト待つ:");
        // Each animation callback adds one, so the wait ends only after both have called back; if
        // either never calls, the guard stays on.
        yield return new WaitUntil(() => finishedCount >= 2);
        Debug.Log("エフェクト終了:");
        _completeWindow.SetActive(true);
        _menuGuard.SetActive(false);
        BGMManager.InstanceBGMManager.PauseBGM(false);
    }
}
