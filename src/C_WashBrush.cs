/*
 * Models a brush that gets dirty while scrubbing and clean again at a wash point. Touching a 3D
 * trigger tagged dirty fades that object's alpha and darkens the brush; once its red channel
 * reaches 0.6 it stops scrubbing and sets blinck on ms_Vanna. Each frame, if it rests within one
 * unit of ms_WashPoint and is not picked up, it brightens until red reaches 0.99, then clears the
 * flag and can scrub again. f_ScaleUp and f_PickOut toggle the pick-up state and the blick
 * animation.
 */
using UnityEngine;
using DG.Tweening;

public class C_WashBrush : MonoBehaviour
{
    public Animator ms_Animator;
    public Transform ms_WashPoint;
    bool isWashing;
    public bool m_PickUp;

    public Animator ms_Vanna;
    void f_Start()
    {
        
    }
	void Update ()
	{
	    f_Washing();
	}

    public C_WashBrush f_ScaleUp()
    {
        m_PickUp = true;
        ms_Animator.SetBool("blick", true);
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        return this;

    }

    public void f_PickOut(bool b)
    {
        m_PickUp = false;
        ms_Animator.SetBool("blick", b);
    }

    public void f_Move()
    {

        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = Vector3.Lerp(transform.position, new Vector3(mousePosition.x, mousePosition.y, transform.position.z), Time.deltaTime * 20);
    }

    void OnTriggerEnter(Collider other)
    {
        // Entry removes alpha five times faster than a stay callback: about 0.083 at 60 fps
        // against 0.017.
        Color c = new Color(0,0,0,5);
        if(other.CompareTag("dirty") && !isWashing)
        {
            f_SetDirty();
            other.GetComponent<SpriteRenderer>().color -= c * Time.deltaTime;
            if(other.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                // Disabling the collider stops further callbacks from a fully faded spot.
                other.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        Color c = new Color(0,0,0,1);
        if (other.CompareTag("dirty") && !isWashing)
        {
            f_SetDirty();
            other.GetComponent<SpriteRenderer>().color -= c * Time.deltaTime;
            if (other.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                other.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    void f_SetDirty()
    {
        SpriteRenderer sp = gameObject.GetComponent<SpriteRenderer>();
        if (sp.color.r > 0.6f)
        {
            // At 0.1 per second of contact, red falls from 1 to 0.6 in about four seconds.
            sp.color -= new Color(0.1f,0.1f,0.1f,0)*Time.deltaTime;
        }
        else
        {
            ms_Vanna.SetBool("blinck",true);
            isWashing = true;
        }
    }
     void f_Washing()
    {
        if(Vector3.Distance(transform.position,ms_WashPoint.position) < 1 && !m_PickUp)
        {
            SpriteRenderer sp = gameObject.GetComponent<SpriteRenderer>();
            if (sp.color.r < 0.99f)
            {
                // Rising at 0.5 per second, red goes from 0.6 past 0.99 in roughly 0.8 seconds.
                sp.color += new Color(0.5f, 0.5f, 0.5f, 0) * Time.deltaTime;
            }
            else
            {
                ms_Vanna.SetBool("blinck",false);
                isWashing = false;
            }
        }
    }
}
