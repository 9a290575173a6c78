// Stand-in for UnityEngine.WWW, of which the scripts call only the URL unescaping.
namespace UnityEngine
{
    public class WWW
    {
        public static string UnEscapeURL(string s) => System.Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
