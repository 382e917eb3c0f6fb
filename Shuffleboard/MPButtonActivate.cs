using UnityEngine;

/// <summary>
/// Hides the nation flag during a multiplayer match or its replay, where nations don't apply.
/// </summary>
public class MPButtonActivate : MonoBehaviour
{
    public void Check()
    {
        gameObject.SetActive(!MPHandler.Instance().IsMPPlayingOrShow());
    }
}
