// Stand-in for Unity's UnityEngine.WWW (the engine is not available here). There is no network:
// a request is done at once (isDone true, keepWaiting false) with an error, an empty text and no bytes.
namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
        }

        public bool isDone => true;
        public string error => "Cannot connect to destination host (no network in this build)";
        public string text => "";
        public byte[] bytes => new byte[0];

        public override bool keepWaiting => false;
    }
}
