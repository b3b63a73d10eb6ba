// Stand-in for Unity's UnityEngine.ScriptableObject (the engine is not available here):
// the base of data assets (here SkeletonDataAsset); no messages are sent to it.

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
