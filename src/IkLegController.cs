/*
 * Each frame, enables IKControl only while the first current clip of animator layer 0 is named
 * LowAir; when no clip is playing, IKControl keeps its previous state.
 */
using UnityEngine;

public class IkLegController : MonoBehaviour 

{
    public Animator anim;
    AnimationInfo[] state;
    IKControl ik;

    void Start () 
    {
        ik = GetComponent<IKControl>();
    }
    void Update () 
    {
        state = anim.GetCurrentAnimationClipState(0);
        if(state.Length < 1)
        {
            return;
        }

        if(state[0].clip.name == "LowAir")
        {
            ik.enabled = true;
        }
        else
        {
            ik.enabled = false;
        }
    }
}
