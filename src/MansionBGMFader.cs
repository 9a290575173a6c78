/*
 * Plays the mansion or shop music through BGMManager, or mutes it when the sound setting is off.
 * It is reached through a static Instance that finds the scene object the first time it is used.
 */
using UnityEngine;

/// <summary>
//　屋敷BGMとフェード
/// </summary>
public class MansionBGMFader : MonoBehaviour
{
    [SerializeField] private AudioClip  _mansionBGM;

    [SerializeField] private AudioClip  _shopBGM;

    private static MansionBGMFader      _instance;

    public static MansionBGMFader Instance
    {
        get
        {
            if( _instance == null )
            {
                // The lookup runs only while the cached instance is null. If none exists, an error
                // is logged and null is returned.
                _instance = (MansionBGMFader)FindObjectOfType(typeof(MansionBGMFader));
                if( _instance == null )
                {
                    Debug.LogError(typeof(MansionBGMFader) + "is nothing" );
                }
            }
            return _instance;
        }
    }

    void Start()
    {
        changeBGM("mansion");
    }

    /// <summary>
    //　切り替えBGM
    /// </summary>
    public void changeBGM( string place )
    {
        if( PlayerPrefs.GetInt(DataKey.DATAKEY_INT_SOUND) == 0 )
        {
            // With sound off, the volume is set and the method returns before any track is chosen.
            BGMManager.InstanceBGMManager.SetMasterVolume( -80 );
            return;
        }

        BGMManager.InstanceBGMManager.SetMasterVolume( 0 );

        // A place other than "mansion" or "shop" sets the volume to 0 but leaves the current track
        // playing.
        if( place == "mansion" )
        {
            BGMManager.InstanceBGMManager.PlayBGM( _mansionBGM , 0 , true );
        }
        else if( place == "shop" )
        {
            BGMManager.InstanceBGMManager.PlayBGM( _shopBGM , 0 , true );
        }
    }
}
