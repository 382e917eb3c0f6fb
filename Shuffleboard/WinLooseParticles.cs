/*
 * Plays the end-of-match particles on the first Update. Both confetti systems play if MPHandler
 * reports this player index as ahead; otherwise the broccoli system plays. The component then
 * disables itself, so it does not play again unless re-enabled.
 */
using UnityEngine;

public class WinLooseParticles : MonoBehaviour
{
    GameObject brocolli;
    GameObject conf1;
    GameObject conf2;
    public int playerIndex = -1;
    
    // Use this for initialization
    void Start()
    {
        // The children are found in Start, which runs before the first Update that plays them.
        brocolli = transform.FindChild("Brocolli").gameObject;
        conf1 = transform.FindChild("Confetti1").gameObject;
        conf2 = transform.FindChild("Confetti2").gameObject;
    }

    void PlayParticles()
    {
        if (MPHandler.Instance().IsPlayerAhead(playerIndex))
        {
            conf1.GetComponent<ParticleSystem>().Play();
            conf2.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            brocolli.GetComponent<ParticleSystem>().Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        PlayParticles();
        GetComponent<WinLooseParticles>().enabled = false;
    }
}
