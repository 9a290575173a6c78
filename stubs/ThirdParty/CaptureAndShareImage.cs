// Stand-in for the screenshot-and-share component (a device's share sheet): it counts the shots asked for.
using UnityEngine;

public class CaptureAndShareImage : MonoBehaviour
{
    public int ShotCount { get; private set; }
    public void Shoot() => ShotCount++;
}
