/*
 * Keeps this Canvas's worldCamera set to the current main camera and turns off multi-touch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * ゲーム全体のシーンに適応するレンダラーの設定要求
 */
public class SetRendererCamera : MonoBehaviour
{ 
    //レンダラーを必要とするシーンが開かれたとき
    private void Awake() {
        // Hooked in Awake so that every later change of the active scene reassigns the camera.
        SceneManager.activeSceneChanged += GetWorldCamera;        
    }

    /**
     * メインカメラをレンダラーの使用先に設定する
     */
    private void Start () {
        // Covers the scene that is already active, for which no change event fires.
        GetWorldCamera(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());
    }

    /**
     * メインカメラをレンダラーの割り当て先に入れる。
     */
    private void GetWorldCamera (Scene sceneBefore, Scene sceneAfter) {
        GetComponent<Canvas>().worldCamera = Camera.main;
        Input.multiTouchEnabled = false;   //複数指にならないようにする
    }

    //破棄する
    void OnDestroy() {
        // Unhooks the static event so it no longer calls into this destroyed component.
        SceneManager.activeSceneChanged -= GetWorldCamera;
    }

}
