/*
 * Drives a screen fade through Animator triggers, with a static Instance set in Awake for other
 * scripts to call; the F and G keys also fire the fades.
 */
using UnityEngine;

public class fadingScript : MonoBehaviour
{
    public Animator animator;
    public static fadingScript Instance;
    void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Fade_Out();
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            Fade_In();
        }
    }

    public void Fade_Out()
    {
        animator.SetTrigger("FadeOut");
    }
    public void Fade_In()
    {
        animator.SetTrigger("FadeIn");
    }
    public void Fade_Out_Instance()
    {
        animator.SetTrigger("FadeOut");
        // Fades out, then one second later fades back in; the method below does the reverse.
        Invoke("Fade_In", 1);
    }
    public void Fade_In_Instance()
    {
        animator.SetTrigger("FadeIn");
        Invoke("Fade_Out", 1);
    }
}
