/*
 * Defines a Unity component whose Start callback runs no code.
 */
using UnityEngine;

public class SortingLayerSettings : MonoBehaviour
{
    void Start()
    {
    }
}
