// Stand-in for Unity's UnityEngine.WWW (the engine is not available here). There is no network:
// a request is done at once (isDone true, keepWaiting false).
namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
        }

        public bool isDone => true;

        public override bool keepWaiting => false;
    }
}
