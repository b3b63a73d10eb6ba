/*
 * Floating prompt text taken from the spawn pool. StartMove sets the text and starts motion; each
 * frame it then rises, and after a short delay fades text and background together, returning
 * itself to the pool at zero alpha. Steps are fixed per frame, not scaled by time.
 */
using UnityEngine;
using UnityEngine.UI;
public class PromptItem : MonoBehaviour
{

    private float timer =0;
    public Text m_description;
    public Image m_descriptionBack;
    private bool isMove = false;
    private float alph = 1f;
    void Start ()
    {
	}
	void Update ()
	{
	    if (isMove)
	    {
	        // timer and alph change by 0.02 per frame, so fading starts after about 20 frames and
	        // takes about 50 more.
	        timer += 0.02f;
	        if (alph <= 0)
	        {
	            isMove = false;
	            // The rest of this frame still runs, writing the final alpha of 0 or below.
	            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(this.gameObject);

	        }
	        transform.position += new Vector3(0f, 1, 0f)*0.02f*10f;
	        if (timer > 0.4f)
	        {
	            alph -= 0.02f;
	        }
	        m_description.color = new Color(m_description.color.r, m_description.color.g, m_description.color.b, alph);
	        m_descriptionBack.color = new Color(m_descriptionBack.color.r, m_descriptionBack.color.g, m_descriptionBack.color.b, alph);

	    }
	}
    public void StartMove(string temp)
    {
        timer = 0;
        alph = 1;
        isMove = true;
        m_description.text = temp;
    }

    void OnDisable()
    {
        isMove = false;
    }

    void OnEnable()
    {
        // A freshly spawned item stays still until StartMove is called.
        isMove = false;
    }
}
