/*
 * Fades a sprite to transparent once any input arrives after something sets _readyToDelete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//TreasureBoxDelete.cs
public class TreasureBoxDelete : MonoBehaviour
{
    /************************
    // パブリック変数
    ************************/

    public SpriteRenderer       _mySpriteRenderer;          //　表示するスプライト

    public bool                 _readyToDelete = false;     //　削除できる状態かどうか

    /************************
    // プライベート変数
    ************************/

    private float               _time;                     // 時間カウント

    private Color               _startColor;               // スタート時の色

    private Color               _targetColor = Color.clear;// ターゲットの色

    void Start()
    {
        _startColor = _mySpriteRenderer.color;
    }
    void Update()
    {
        if ( _readyToDelete && Input.anyKey )
        {
            // Cleared first so the fade starts only once for each time the flag is set.
            _readyToDelete = false;
            StartCoroutine( ChangeColor() );
        }
    }

    /// <summary>
    //  色の変更処理
    /// </summary>
    private IEnumerator ChangeColor()
	{
		// Lasts about one second of frame time. _time is never reset, so a later run of this loop
		// exits at once.
		while( _time < 1 )
		{
			_time += Time.deltaTime;
			// Color.Lerp clamps t to 1, so a frame that overshoots still ends fully clear.
			_mySpriteRenderer.color = Color.Lerp( _startColor , _targetColor , _time );
			yield return null;
		}
	}
}
