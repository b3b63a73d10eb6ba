/*
 * Sets the speed of the attached Animation's clip named "0" to playSpeed once, during Awake.
 */
using UnityEngine;

public class AnimationSpeedControl : MonoBehaviour {


    private Animation m_animation;
    public float playSpeed = 1f;

    public void Awake () {
        m_animation = transform.GetComponent<Animation>();
        m_animation["0"].speed = playSpeed;
    }

}
