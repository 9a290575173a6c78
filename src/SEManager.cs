/*
 * Plays a one-shot sound chosen by clip name from a serialized list; a name that matches no clip
 * plays nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class SEManager : MonoBehaviour
{
	[SerializeField]
	private AudioSource _audioSource;
	[SerializeField]
	private List<AudioClip> _clipList = new List<AudioClip>();
	public void playSoundEffect( string clipName )
	{
		var clip = getClip( clipName );
		if( clip == null )
		{
			return;
		}
		_audioSource.PlayOneShot( clip );
	}
	private AudioClip getClip( string name )
	{
		for( var i = 0 ; i < _clipList.Count ; ++ i )
		{
			// Linear search by asset name; when two clips share a name, the first one listed wins.
			if( _clipList[i].name == name )
			{
				return _clipList[i];
			}
		}
		return null;
	}
}
