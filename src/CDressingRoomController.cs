/*
 * Drives the dressing room: it builds the wardrobe columns from CDataMenu's dress list, adds a new
 * pack to every column, switches which column is shown and draggable, and starts the game. Each
 * GarderobPlace's step counts the items placed so far and sets both the next item's y offset and
 * the column's scroll height. Column switching and play depend on C_SaveData's learnt flag, with
 * play also allowed at tutorial step 5, which ends the tutorial first.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CDressingRoomController : MonoBehaviour
{
	private CDataMenu mcDataMenu;

	public GameObject[] openItems;

	public List<GarderobPlace> MlGarderobPlaces = new List<GarderobPlace>();
	public GameObject garderobItem;

	public float mStepY;

	private int curentGarderobType;

	public GameObject ScrollPanel;

	public Text msStar;

    private CLearn mcLearn;

    public GameObject[] Player;
	void Awake()
	{
		// Both components must sit on the object named Scripts.
		mcDataMenu = GameObject.Find ("Scripts").GetComponent<CDataMenu>();
        mcLearn = GameObject.Find("Scripts").GetComponent<CLearn>();
    }
	public void FStart()
	{
        // Goes through the starCount setter, so the loaded value is written straight back to
        // PlayerPrefs.
        CDataMenu.starCount = CDataMenu.f_GetKey(CDataMenu.k_star);
        msStar.text = CDataMenu.starCount.ToString();
	}

	public void InitGarderob()
    {
            foreach (DressModel item in mcDataMenu.MlDressModels)
            {
                // First throws if a dress type has no matching GarderobPlace.
                var itemPlace = MlGarderobPlaces.First(place => place.type == item.dressType);

                GameObject itemInit = Instantiate(garderobItem,Vector3.zero,Quaternion.identity) as GameObject;
			itemInit.AddComponent<DressController>();
                // step is read before the increment, so the first item in a column sits at y = 0
                // and the third at 2 * mStepY.
                itemInit.GetComponent<CGarderobItem>().InitItem(itemPlace.mParentTransform.transform, itemPlace.step, mStepY, item.dressName, item.dressType);
                  itemPlace.step++;
            }
       
            foreach (var item in MlGarderobPlaces)
            {
                // Three items fit without scrolling; for example 5 items give 2 extra rows and a
                // content height of 480.
                int extraRows = item.step - 3 > 0 ? item.step - 3 : 0;

                item.mParentTransform.sizeDelta = new Vector3(313, extraRows * 240);

            }
        
	}

	public void FAddNewItemsToWard(string namePack)
	{
        foreach (GarderobPlace item in MlGarderobPlaces)
        {
            // One DressModel per column, all with the pack name and isBye true, so a pack needs a
            // sprite under each type's folder.
            mcDataMenu.MlDressModels.Add(new DressModel(item.type, true, namePack));
            GameObject itemInit = Instantiate(garderobItem, Vector3.zero, Quaternion.identity) as GameObject;

            itemInit.GetComponent<CGarderobItem>().InitItem(item.mParentTransform.transform, item.step, mStepY, namePack, item.type);

            itemInit.AddComponent<DressController>();
            item.step++;
            int extraRows = item.step - 3 > 0 ? item.step - 3 : 0;

            item.mParentTransform.sizeDelta = new Vector3(313, extraRows * 240);

            // Recounts the children of the column currently being dragged, once per column inside
            // this loop.
            ScrollPanel.GetComponent<CGarderob>().SetCounter();     
        }
    }

	public void SwetchGarderobType(int index)
	{
        if(C_SaveData.instance.IsLearnt)
        {
            Sound.Instance.FPlaySound("dwichdress");
            // The click sound has already played, so re-selecting the shown column only makes a
            // sound.
            if (index == curentGarderobType)
            {
                return;
            }
            else
            {
                
                openItems[curentGarderobType].SetActive(false);
                openItems[index].SetActive(true);
                curentGarderobType = index;
                // The drag target and Index must change together, since CGarderob reads its snap
                // positions by Index.
                ScrollPanel.GetComponent<CGarderob>().GOToDrag = openItems[index].GetComponent<RectTransform>();
                switch (index)
                {
                    case 0:
                        ScrollPanel.GetComponent<CGarderob>().Index = 0;
                        break;
                    case 1:
                        ScrollPanel.GetComponent<CGarderob>().Index = 1;
                        break;
                    case 2:
                        ScrollPanel.GetComponent<CGarderob>().Index = 2;
                        break;
                    default:
                        break;
                }
            }
        }
    }
    public void FPlayGame()
    {
        if(C_SaveData.instance.IsLearnt)
        {
            // Jump and Play run side by side; the scene loads after the voice clip regardless of
            // the animation state.
            StartCoroutine(Jump());
            Sound.Instance.FPlaySound("play");
            StartCoroutine(Play());
           
        }else if(!C_SaveData.instance.IsLearnt && mcLearn.learnStep == 5)
        {
            mcLearn.FEndLearn();

            StartCoroutine(Jump());
            Sound.Instance.FPlaySound("play");
            StartCoroutine(Play());
        }
           


    }
   
    private IEnumerator Jump()
    {
        GameObject.Find("Player").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "happy";
        yield return new WaitForSeconds(1);
        GameObject.Find("Player").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "idle";
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds(Sound.Instance.PlayVoise("17").length);
        SceneManager.LoadScene(1);
    }
}
