/*
 * Handles the draggable washing tool in the bathroom: pressing it tilts and flips it and shows
 * pena, dragging eases it toward the pointer, and releasing tweens it back to its start before
 * hiding pena. After five idle seconds it sends the player a SetSadState message and, while the
 * bathroom tip is on, loops a hint finger twice toward msEnot. The static isBrush lets other code
 * see whether a drag is in progress.
 */
using UnityEngine;
using DG.Tweening;

public class CWash : MonoBehaviour {
    public static bool isBrush;
    private Vector2 msStartPos;

    public GameObject pena;
    private bool press;
    private float time;

    public Transform msFinger;
    public Transform msEnot;
    private Vector2 startFingerPos;

    private GameObject player;

    private bool isCleaning;

    void Awake()
    {
        // Captured in Awake before any drag, so FMoveBack always returns to the scene's original
        // spot.
        msStartPos = transform.position;
        startFingerPos = msFinger.position;
    }
	void Start () {
        isBrush = false;
        time = Time.time;
        player = GameObject.Find("Player");

	}

    void Update()
    {
        if(time + 5 < Time.time)
        {
            if (!isCleaning)
            {
                // Setting time two seconds ahead makes the next check come seven seconds later,
                // not five.
                time = Time.time + 2;
                player.GetComponent<BrushReaction>().SendMessage("SetSadState");
            }

            // While a drag is on, press is true and isCleaning keeps time from resetting, so the
            // hint starts at most once per seven-second cycle.
            if (!press && !isBrush && CBathroomController.Instance.ShowTip)
            {
                msFinger.gameObject.SetActive(true);
                msFinger.DOMove(msEnot.position, 1.5F).SetLoops(2).OnComplete(() =>
                    {
                        msFinger.position = startFingerPos;
                        msFinger.gameObject.SetActive(false);
                    });
            }
        }
    }

	void OnMouseDown()
    {
        isCleaning = true;
        isBrush = true;
        press = true;
        transform.localEulerAngles = new Vector3(0, 0, -150F);
        GetComponent<SpriteRenderer>().flipX = true;
        pena.SetActive(true);
    
	}

    void OnMouseDrag()
    {
       
        FMove();
    }

    void OnMouseUp()
    {
        print("false brush");
        isBrush = false;
        isCleaning = false;
        time = Time.time;
        FMoveBack();
    }

    void FMove()
    {

        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Each frame covers Time.deltaTime * 20 of the gap, about a third at 60 fps, so the tool
        // trails the pointer smoothly.
        transform.position = Vector3.Lerp(transform.position,new Vector3(mousePosition.x,mousePosition.y,transform.position.z),Time.deltaTime*20);
    }

    void FMoveBack()
    {
        transform.localEulerAngles = new Vector3(0, 0, 0);
        GetComponent<SpriteRenderer>().flipX = false;
        // press stays true until the return tween ends, which keeps the hint finger away during
        // the trip back.
        transform.DOMove(msStartPos, 0.5F, false).OnComplete(()=>
            {
                pena.SetActive(false);
                press = false;
            });
    }

    void OnTriggerStay2D()
    {
        
    }
}
