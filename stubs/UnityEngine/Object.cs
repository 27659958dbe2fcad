// Stand-in for Unity's UnityEngine.Object: the base of every engine object. Not Unity.
namespace UnityEngine
{
    public class Object
    {
    }
}
