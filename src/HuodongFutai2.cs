/*
 * A platform that, on Start, may show one of five child objects chosen by a 0–99 roll weighted by
 * CreateFutai.gameDState. obj[0] and obj[1] share one band and a coin flip picks between them;
 * obj[2] and obj[3] share another.
 */
using UnityEngine;

public class HuodongFutai2 : HuodongFutaiBase
{
    public GameObject[] obj;

    void Start()
    {
        // The first instance after CreateFutai.Awake only flips the flag and shows nothing, so
        // that platform is always empty.
        if (!CreateFutai.isCreate)
        {
            CreateFutai.isCreate = true;
            return;
        }
        int t = UnityEngine.Random.Range(0, 100);
        switch (CreateFutai.gameDState)
        {
            // Level 0 gives 40 percent nothing, 50 percent obj[0] or obj[1], 5 percent obj[2] or
            // obj[3] and 5 percent obj[4]. Level 1 gives 30/40/15/15, levels 2 and 3 give
            // 25/35/20/20, and level 4 and up give 20/30/25/25.
            case 0:
                if (t < 40)
                {

                }
                else if (t < 90)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 0 : 1].SetActive(true);
                }
                else if (t < 95)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 2 : 3].SetActive(true);
                }
                else
                {
                    obj[4].SetActive(true);
                }
                break;
            case 1:
                if (t < 30)
                {

                }
                else if (t < 70)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 0 : 1].SetActive(true);
                }
                else if (t < 85)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 2 : 3].SetActive(true);
                }
                else
                {
                    obj[4].SetActive(true);
                }
                break;
            case 2:
            case 3:
                if (t < 25)
                {

                }
                else if (t < 60)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 0 : 1].SetActive(true);
                }
                else if (t < 80)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 2 : 3].SetActive(true);
                }
                else
                {
                    obj[4].SetActive(true);
                }
                break;
            default:
                if (t < 20)
                {

                }
                else if (t < 50)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 0 : 1].SetActive(true);
                }
                else if (t < 75)
                {
                    obj[UnityEngine.Random.Range(0, 100) < 50 ? 2 : 3].SetActive(true);
                }
                else
                {
                    obj[4].SetActive(true);
                }
                break;
        }
    }
}
