// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset, here made with new. Not Unity.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
