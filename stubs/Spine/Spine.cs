// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton animation that prints the animation set,
// skeleton data whose animations and durations the scene gives, and the attachment of each slot.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;
    }

    public class SkeletonData
    {
        public List<Animation> animations = new List<Animation>();
        public Animation FindAnimation(string animationName) => animations.FirstOrDefault(a => a.name == animationName);
    }

    public class Skeleton
    {
        internal readonly SortedDictionary<string, string> attachments = new SortedDictionary<string, string>();
        public void SetAttachment(string slotName, string attachmentName) => attachments[slotName] = attachmentName;
        public override string ToString() => string.Join(" ", attachments.Select(a => a.Key + "=" + a.Value));
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
        public SkeletonData data = new SkeletonData();
        public SkeletonData GetSkeletonData(bool quiet) => data;
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        string animationName;
        public SkeletonDataAsset SkeletonDataAsset = new SkeletonDataAsset();
        public Skeleton Skeleton = new Skeleton();

        public string AnimationName
        {
            get => animationName;
            set { animationName = value; Debug.Log(name + " animation " + value); }
        }
    }
}
