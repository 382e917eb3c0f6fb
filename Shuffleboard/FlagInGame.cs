/*
 * Shows one of the two match flags. Start loads a sprite from Resources using the nation name that
 * the TurnamentHandler on the Manager object returns for flagNo 1 or 2; any other value keeps the
 * current sprite. It then calls Check on the sibling MPButtonActivate.
 */
using UnityEngine;

public class FlagInGame : MonoBehaviour
{
    public int flagNo = -1;
    private GameObject tournamentHandler;
    
    // Use this for initialization
    void Start()
    {
        tournamentHandler = GameObject.Find("Manager");

        if (flagNo == 1)
        {
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNation1());
        }
        else if (flagNo == 2)
        {
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNation2());
        }

        GetComponent<MPButtonActivate>().Check();
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
