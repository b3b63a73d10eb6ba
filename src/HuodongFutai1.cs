/*
 * A platform that, on Start, rolls 0–99 and, by the current CreateFutai.gameDState, shows nothing,
 * obj[0] or obj[1]. Off-screen removal comes from HuodongFutaiBase.
 */
using UnityEngine;

public class HuodongFutai1 : HuodongFutaiBase
{
    public GameObject[] obj;

    void Start()
    {
        int t = UnityEngine.Random.Range(0, 100);
        switch (CreateFutai.gameDState)
        {
            // Level 0 gives 50 percent nothing, 40 percent obj[0] and 10 percent obj[1]; level 1
            // gives 45/25/30, levels 2 and 3 give 30/30/40, and level 4 and up give 20/40/40.
            case 0:
                if (t < 50)
                {

                }
                else if (t < 90)
                {
                    obj[0].SetActive(true);
                }
                else
                {
                    obj[1].SetActive(true);
                }
                break;
            case 1:
                if (t < 45)
                {

                }
                else if (t < 70)
                {
                    obj[0].SetActive(true);
                }
                else
                {
                    obj[1].SetActive(true);
                }
                break;
            case 2:
            case 3:
                if (t < 30)
                {

                }
                else if (t < 60)
                {
                    obj[0].SetActive(true);
                }
                else
                {
                    obj[1].SetActive(true);
                }
                break;
            default:
                if (t < 20)
                {

                }
                else if (t < 60)
                {
                    obj[0].SetActive(true);
                }
                else
                {
                    obj[1].SetActive(true);
                }
                break;
        }
    }
}
