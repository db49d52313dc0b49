// Stand-in for the Unity engine's UnityEngine.Object (the engine is the host; see README.md).
namespace UnityEngine
{
    public class Object
    {
        public string name;
    }
}
