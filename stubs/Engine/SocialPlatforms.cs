// Stand-in for the UnityEngine.SocialPlatforms namespace, which a script imports and does not use.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
