/*
 * Destroys its GameObject on the first frame its Animation component is not playing.
 */
using UnityEngine;

public class SanDestroyControl : MonoBehaviour {
    
    Animation m_animation;
    public void Awake()
    {
        m_animation = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update () {
        if (!m_animation.isPlaying)
        {
            Destroy(gameObject);
        }
	}
}
