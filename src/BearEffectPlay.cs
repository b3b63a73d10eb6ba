using UnityEngine;

/// <summary>
/// 技能特效. Sits on the level camera (BearCameraController.gameCam) and holds the full-screen
/// effect of each pet's skill, indexed by the pet id (GameBean.player_selectPetID).
/// </summary>
public class BearEffectPlay : MonoBehaviour
{
    /// <summary>
    /// 宠物技能特效, one per pet; the pet skill code shows and hides them.
    /// </summary>
    public GameObject[] petSkill;

    /// <summary>
    /// Called by the camera on each (re)start of a level: every effect starts hidden.
    /// </summary>
    public void Initlization(BearCameraController cameraController)
    {
        for (int i = 0; i < petSkill.Length; i++)
        {
            if (petSkill[i] != null)
            {
                petSkill[i].SetActive(false);
            }
        }
    }
}
