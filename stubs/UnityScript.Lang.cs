// A plain stand-in for UnityScript's runtime (UnityScript.Lang): the one member that the scripts call.
namespace UnityScript.Lang;

public static class Extensions
{
    public static int get_length(Array array) => array.Length;
}
