// Stand-in for the maker's web view component, which shows its app page over the game: here it only keeps
// whether it is shown.
using UnityEngine;

public class SYTALORAppsWebView : MonoBehaviour
{
    public bool IsVisible { get; private set; }
    public void setVisible(bool visible) => IsVisible = visible;
}
