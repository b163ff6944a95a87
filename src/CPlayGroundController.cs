using UnityEngine;
using System;

[Serializable]
public class GarderobPlace
{
    public DressType type;
    public RectTransform mParentTransform;
    public int step;
}

[Serializable]
public class PlayGroundElement
{
    public GameObject prefab;
    public Transform endPoint;
    public float priority;
}
