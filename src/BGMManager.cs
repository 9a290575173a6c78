/*
 * Plays the background music on one AudioSource, reached through a singleton that is found on
 * first use. PlayBGM and StartBGMWithIntro first stop this component's coroutines, so the next
 * request cancels a pending fade or intro hand-off. Each path ends in play, which always resets
 * the volume to 1. The caller must run PlayJingle as a coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// BGMの再生。フェード付きの切り替え、イントロ付きループ、ジングル、一時停止、全体音量
/// </summary>
public class BGMManager : MonoBehaviour
{
	private static BGMManager _instanceBGMManager;

	[SerializeField]
	private AudioSource _audioSource;

	public static BGMManager InstanceBGMManager
	{
		get
		{
			if( _instanceBGMManager == null )
			{
				_instanceBGMManager = (BGMManager)FindObjectOfType(typeof(BGMManager));
				if( _instanceBGMManager == null )
				{
					Debug.LogError(typeof(BGMManager) + "is nothing");
				}
			}
			return _instanceBGMManager;
		}
	}

	/// <summary>
	/// clipをループ再生する。fadeTime秒で今の曲を消してから切り替える。
	/// restartがfalseなら同じ曲が流れている間はそのまま続ける
	/// </summary>
	public void PlayBGM( AudioClip clip, float fadeTime, bool restart )
	{
		if( !restart && _audioSource.clip == clip && _audioSource.isPlaying )
		{
			return;
		}
		StopAllCoroutines();
		if( fadeTime > 0 && _audioSource.isPlaying )
		{
			StartCoroutine(fadeChange(clip, fadeTime));
			return;
		}
		play(clip, true);
	}

	/// <summary>
	/// イントロを一度流してから、ループ部分をループ再生する。イントロの間に別の曲が頼まれたらループには移らない
	/// </summary>
	public void StartBGMWithIntro( AudioClip intro, AudioClip loop )
	{
		StopAllCoroutines();
		StartCoroutine(introThenLoop(intro, loop));
	}

	/// <summary>
	/// BGMを止めてジングルを一度流し、鳴り終わるまで待つ
	/// </summary>
	public IEnumerator PlayJingle( AudioClip jingle )
	{
		play(jingle, false);
		while( _audioSource.isPlaying )
		{
			yield return null;
		}
	}

	public void PauseBGM( bool pause )
	{
		if( pause )
		{
			_audioSource.Pause();
		}
		else
		{
			_audioSource.UnPause();
		}
	}

	/// <summary>
	/// 全体音量をdBで指定する。0で等倍、-80で無音
	/// </summary>
	public void SetMasterVolume( int volume )
	{
		// Decibels become linear gain: -20 gives 10^-1 = 0.1, -6 gives about 0.5 and 0 gives 1. At
		// -80 or below the gain is forced to exactly 0.
		AudioListener.volume = volume <= -80 ? 0 : Mathf.Pow(10, volume / 20f);
	}

	private IEnumerator fadeChange( AudioClip clip, float fadeTime )
	{
		float time = 0;
		while( time < fadeTime )
		{
			// This is a linear fade: with fadeTime 1 and frames of 0.25 s the volume goes 1, 0.75,
			// 0.5, 0.25, and then play switches clips at full volume.
			_audioSource.volume = 1 - time / fadeTime;
			time += Time.deltaTime;
			yield return null;
		}
		play(clip, true);
	}

	private IEnumerator introThenLoop( AudioClip intro, AudioClip loop )
	{
		play(intro, false);
		while( _audioSource.isPlaying && _audioSource.clip == intro )
		{
			yield return null;
		}
		// The wait also ends when another clip, such as a jingle, has replaced the intro. In that
		// case the loop is not started.
		if( _audioSource.clip == intro )
		{
			play(loop, true);
		}
	}

	private void play( AudioClip clip, bool loop )
	{
		_audioSource.volume = 1;
		_audioSource.clip = clip;
		_audioSource.loop = loop;
		_audioSource.Play();
	}
}
