/*
 * Plays the listed clip at index as a one-shot over the current sound; an index outside the list
 * throws.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登録した音のindex番目を鳴らす
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioSource _audioSource;

	[SerializeField]
	private List<AudioClip> _clipList = new List<AudioClip>();

	public void clickPlaySound( int index = 0 )
	{
		_audioSource.PlayOneShot(_clipList[index]);
	}
}
