/*
 * Pushes its fog and ambient light fields into the scene-wide RenderSettings every frame, in play
 * mode and, through ExecuteInEditMode, in the editor as well.
 */
using UnityEngine;
[ExecuteInEditMode]
public class RenderSettingsForAnimation : MonoBehaviour
{
    public bool fogEnabled = false;
    public FogMode fogMode;
    public Color fogColor = Color.white;
    public float fogDensity;
    public float fogStartDistance;
    public float fogEndDistance;
    public Color ambientLight = Color.white;

    /// <summary>
    /// LateUpdate runs after Update and after animation evaluation, so values animated on these
    /// fields in the same frame are the ones applied.
    /// </summary>
    void LateUpdate()
    {
        RenderSettings.fog = fogEnabled;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.ambientLight = ambientLight;
    }
}
