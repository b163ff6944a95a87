using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The running raccoon: jumps on request, one jump at a time, and smiles.
/// </summary>
public class CRacoon : MonoBehaviour
{
    public static CRacoon Instance;
    public bool isAbleJump = true;
    public float jumpHeight = 2;
    public float jumpTime = 1;
    public GameObject smile;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Up and down again; the tween has the id PlayerJump so the pause can hold it.
    /// </summary>
    public void FJump()
    {
        isAbleJump = false;
        transform.DOMoveY(transform.position.y + jumpHeight, jumpTime / 2).SetLoops(2, LoopType.Yoyo).SetId("PlayerJump").OnComplete(() => isAbleJump = true);
    }

    public void SmileOn()
    {
        smile.SetActive(true);
        StartCoroutine(SmileOff());
    }

    IEnumerator SmileOff()
    {
        yield return new WaitForSeconds(1);
        smile.SetActive(false);
    }
}
