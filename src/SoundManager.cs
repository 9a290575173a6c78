/*
 * Exposes the scene's SEManager through a singleton that is found by FindObjectOfType on first use
 * and then cached. If none exists, it logs an error and returns null.
 */
using UnityEngine;

/// <summary>
/// 効果音の窓口。ManagerSEがシーンのSEManager
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;

	[SerializeField]
	private SEManager _managerSE;

	public static SoundManager Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if( _instance == null )
				{
					Debug.LogError(typeof(SoundManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	public SEManager ManagerSE
	{
		get { return _managerSE; }
	}
}
