/*
 * Builds an endless row of ground pieces and spawns mud items at intervals, handing every new
 * object to CPlayGroundMove to move. Pieces form a chain: each is placed just past the end marker
 * of the previous one, and curentLastPos then moves to the new piece's final marker. Because of
 * this, curentLastPos must be assigned before Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CGanarateLane : MonoBehaviour
{
    public List<PlayGroundElement> MlGroundElements = new List<PlayGroundElement>();
    public Transform msPlayGroundTransform;
    public Transform msScreenRight;
    public PlayGroundElement msMuddle;
    public Transform msMuddleLine;
    public Transform curentLastPos;
    public bool isGenerate = true;
    int lastIndex;
    float timeToCreate;
    CPlayGroundMove mcPlayGrMove;

    private void Awake()
    {
        mcPlayGrMove = GameObject.Find("Scripts").GetComponent<CPlayGroundMove>();
    }

    private void Start()
    {
        timeToCreate = Random.Range(1f, 3f);
        // Pre-builds a chain of 50 random pieces before play.
        for (int i = 0; i < 50; i++)
        {
            int rand = Random.Range(0, MlGroundElements.Count);
            GameObject instance = Instantiate(MlGroundElements[rand].prefab, new Vector3(-10, -10, 0), Quaternion.identity) as GameObject;
            instance.transform.parent = msPlayGroundTransform;
            instance.transform.position = SetPosition(rand);
            curentLastPos = instance.GetComponent<CPlayGroundElement>().final;
            mcPlayGrMove.FAddPlayGroundItem(instance.transform);
        }
    }

    public void FGenerateNewItem()
    {
        // Appends one piece when the chain end is less than 3.5 units beyond the right screen
        // edge. With the edge at 10, an end at 12 gives -2 and spawns, while an end at 14 gives -4
        // and does not.
        if (msScreenRight.position.x - this.curentLastPos.position.x > -3.5f)
        {
            int rand = Random.Range(0, MlGroundElements.Count);
            GameObject instance = Instantiate(MlGroundElements[rand].prefab, new Vector3(-10,-10,0), Quaternion.identity) as GameObject;
            instance.transform.parent = msPlayGroundTransform;
            instance.transform.position = SetPosition(rand);
            curentLastPos = instance.GetComponent<CPlayGroundElement>().final;
            mcPlayGrMove.FAddPlayGroundItem(instance.transform);
        }
    }

    public void FGenerateMuddle()
    {
        if (isGenerate)
        {
            // Counts down by frame time. The first mud item comes after 1 to 3 s and later ones
            // every 3 to 6 s, each placed 1 unit right of the screen edge.
            timeToCreate -= Time.deltaTime;
            if (timeToCreate <= 0)
            {
                GameObject instance = Instantiate(msMuddle.prefab, new Vector3(-10, -10, 0), Quaternion.identity) as GameObject;
                mcPlayGrMove.FAddMuddyItem(instance.transform);
                instance.transform.parent = msMuddleLine;
                instance.transform.position = new Vector2(msScreenRight.position.x + 1, msMuddleLine.position.y);
                timeToCreate = Random.Range(3f, 6f);
            }
        }
    }


    private Vector2 SetPosition(int index)
    {
        // The offset is the piece's length, measured as its end point's x distance from the prefab
        // origin. For example, a length of 4 after an end at 20 puts the new piece at x 24.
        float distance = MlGroundElements[index].endPoint.position.x - MlGroundElements[index].prefab.transform.position.x;
        distance = Mathf.Abs(distance);
        return new Vector2(this.curentLastPos.position.x + distance, msPlayGroundTransform.position.y);
    }
}
