// Stand-in for Camera Path Animator's CameraPathBezierAnimator (a Unity asset; not available here).
// No path data exists, so the camera is not moved: Play starts a run that ends by itself after
// PlayTime seconds of game time (as a path played once reaches its end), Stop ends it at once.
using System;
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    /// <summary>Seconds one play of the (absent) path lasts.</summary>
    public const float PlayTime = 5f;

    [NonSerialized] bool playing;
    [NonSerialized] float elapsed;

    public bool isPlaying
    {
        get { return playing; }
    }

    public void Play()
    {
        playing = true;
        elapsed = 0f;
    }

    public void Stop()
    {
        playing = false;
        elapsed = 0f;
    }

    void Update()
    {
        if (!playing) return;
        elapsed += Time.deltaTime;
        if (elapsed >= PlayTime) playing = false;
    }
}
