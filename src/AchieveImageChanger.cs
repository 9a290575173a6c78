/*
 * Swaps the Image sprite on this object for the sprite in a serialized list that matches an
 * achievement row's state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchieveImageChanger : MonoBehaviour
{
    public enum KIND_STATE
    {
        STILL       = 0,
        CLEAR       = 1,
        GETPRESENT  = 2,
    }

    [SerializeField] private List<Sprite>  _changeImageList;

    private Image _image;

    void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void changeImage( KIND_STATE kind )
    {
        // The enum value is the list index, so the list needs sprites for STILL, CLEAR and
        // GETPRESENT in that order (0 to 2).
        _image.sprite = _changeImageList[(int)kind];
    }
}
