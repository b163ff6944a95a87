/*
 * Serializable tutorial step pairing a target rect for the finger with its step index.
 */
using UnityEngine;
using System;


[Serializable]
public class LearnStep
{
    public RectTransform pos;
    public int index;
}
