// Stand-in for Unity's UnityEngine.KeyCode (the engine is not available here). Unity's numbers.
namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        B = 98, G = 103, H = 104, K = 107, L = 108,
        N = 110, T = 116,
    }
}
