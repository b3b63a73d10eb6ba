/*
 * Activates a random set of child Boss3CiItem objects. It draws a count from numMin up to but not
 * including numMan, picks random children, and triggers only those in state 0.
 */
using UnityEngine;

public class Boss3CiGroup : MonoBehaviour {
    public int numMin = 5;
    public int numMan = 10;
    public void jihuo() {
        int oriNum = Random.Range(numMin,numMan);
        for (int i = 0; i < oriNum;i++ )
        {
            int index = Random.Range(0, transform.childCount);
            Boss3CiItem item = transform.GetChild(index).GetComponent<Boss3CiItem>();
            if (item.state == 0)
            {
                item.jihuo();
                oriNum--;
            }
        }
    }
}
