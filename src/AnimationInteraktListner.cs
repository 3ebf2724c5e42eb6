/*
 * Sets rightValue true at AnimationInRightPosition; the next AnimationBegin or AnimationEnd call
 * sets it false.
 */
using UnityEngine;

public class AnimationInteraktListner : MonoBehaviour
{
    public bool rightValue;


    public void AnimationBegin()
    {
        rightValue = false;
    }
    public void AnimationInRightPosition()
    {
        rightValue = true;
    }
    public void AnimationEnd()
    {
        rightValue = false;
    }
}
