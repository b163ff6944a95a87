/*
 * Drives the tutorial finger: each FNextLearn call, while C_SaveData reports the tutorial
 * unlearnt, shows the finger and tweens it over one second to the step whose index equals
 * learnStep, then advances learnStep when the tween ends. FEndLearn saves the finished flag only
 * once learnStep has reached the step count.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using UnityEngine.SceneManagement;

public class CLearn : MonoBehaviour
{
    public static CLearn Instance;

    public int learnStep = 0;

    public RectTransform msFinger;

        public List<LearnStep> MlLearnSteps = new List<LearnStep>();




        void Awake()
        {
            Instance = this;
            
        }



        public void FNextLearn()
        {
       
            if (!C_SaveData.instance.IsLearnt)
            {
                    msFinger.gameObject.SetActive(true);
                    // First throws when no step has the current index.
                    FSetFinger(MlLearnSteps.First(item => item.index == learnStep).pos);

            }

        }

        void FSetFinger(RectTransform item)
        {
            Vector3 pos = item.gameObject.transform.position;
            msFinger.DOMove(pos,1f).OnComplete(()=> learnStep++);
        }

        public void FEndLearn()
        {
            if (learnStep >= MlLearnSteps.Count)
            {
                CDataMenu.isLearn = false;
                CDataMenu.f_SetKey(CDataMenu.k_learning, 111);
                msFinger.gameObject.SetActive(false);
            }

    }
}
