using UnityEngine;

public class TipsImageController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes the maximum, so rand is 0 to 3.
        int rand = Random.Range(0, 4);
    }
}
