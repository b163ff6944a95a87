using Spine.Unity;
using UnityEngine;

/// <summary>
/// Starts the menu raccoon's idle animation when the Deck window opens.
/// </summary>
public class PlayerMenuAnimation : MonoBehaviour
{
    public SkeletonAnimation raccoon;

    public void InitAnimationPlay()
    {
        raccoon.AnimationName = "idle";
    }
}
