/*
 * Shows or hides its own GameObject, as a caller asks.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour
{
    public void ShowHideObject(bool show)
    {
        gameObject.SetActive(show);
    }
}
