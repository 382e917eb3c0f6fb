/*
 * Holds only an inspector flag; its Start and Update do nothing.
 */
using UnityEngine;

public class DestroyIfPlatform : MonoBehaviour
{
    public bool destroyIfWP8 = true;
    void Start()
    {
    }

    void Update()
    {

    }
}
