// Stand-in for Unity's UnityEngine.MonoBehaviour: a script component. Not Unity.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
    }
}
