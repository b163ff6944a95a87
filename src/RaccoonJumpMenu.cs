/*
 * Tapping the object plays its wash animation and a laugh, then returns to idle. Until then, the
 * static isPressed flag ignores taps on any instance.
 */
using System.Collections;
using UnityEngine;

public class RaccoonJumpMenu : MonoBehaviour
{
    public static bool isPressed = false;
    string[] soundsNames = { "kid1", "kid2", "kid3" };

    void OnMouseDown()
    {
        if (isPressed) return;
        isPressed = true;
        GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "wash";
        Sound.Instance.FPlaySound("laugh1");
        // The wait equals the wash animation's length, read from the skeleton data, so idle starts
        // as wash ends.
        float duration = GetComponent<Spine.Unity.SkeletonAnimation>().SkeletonDataAsset.GetSkeletonData(true).FindAnimation("wash").duration;
        StartCoroutine(PlayIdleAnimation(duration));
    }
    IEnumerator PlayIdleAnimation( float duration)
    {
        yield return new WaitForSeconds(duration);
        GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "idle";
        isPressed = false;
    }

    /// <summary>
    /// Disabling stops the wait above, so the flag is cleared here too.
    /// </summary>
    void OnDisable()
    {
        isPressed = false;
    }
}
