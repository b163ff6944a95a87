/*
 * Reacts to a brush touching the object: while any 2D collider stays in its trigger it plays a
 * laugh and sets the Animator's isWash flag, which is cleared on exit; the happy and sad flags are
 * set true and switched back after two seconds.
 */
using System.Collections;
using UnityEngine;

public class BrushReaction : MonoBehaviour
{
    public AudioSource laught;

    void OnTriggerStay2D(Collider2D other)
    {
        if (!laught.isPlaying)
        {
            laught.Play();
        }
        gameObject.GetComponent<Animator>().SetBool("isWash", true);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        gameObject.GetComponent<Animator>().SetBool("isWash", false);
    }

    void SetHappyState()
    {
        gameObject.GetComponent<Animator>().SetBool("isHappy", true);
        StartCoroutine(SwitchBackState("isHappy"));
    }

    void SetSadState()
    {
        gameObject.GetComponent<Animator>().SetBool("isSad", true);
        StartCoroutine(SwitchBackState("isSad"));
    }


    IEnumerator SwitchBackState(string parameter)
    {
        yield return new WaitForSeconds(2.0f);
        gameObject.GetComponent<Animator>().SetBool(parameter, false);
    }
}
