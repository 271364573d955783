// Stand-in for the Unity engine: the machine's languages the scripts tell apart.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }
}
