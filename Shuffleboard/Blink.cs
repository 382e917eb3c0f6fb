/*
 * Runs a random eye blink. Each time the countdown runs out, the eyes flip between open and
 * closed: while closed, the closed sprites show and the eye and pupil sprites hide, and the
 * reverse while open. A closed phase lasts 0.4 to 0.8 seconds. Open phases alternate between a
 * short gap of 1 to 2 seconds and a long gap of 3 to 6 seconds.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
	public GameObject[] eyes;
	public GameObject[] eyesClosed;
	public GameObject[] pupils;
	private float cdLeft;
	private float cdBlink = 0.8f;
    private float cdOpenLess = 2f;
	private float cdOpen = 6f;
	private bool blinkingLess;
	private bool blinking;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		cdLeft -= Time.deltaTime;

		if (cdLeft <= 0)
		{
            blinking = !blinking;
            if (blinking)
            {
    			// This flips once per closing, so consecutive open phases switch between the long
    			// and short ranges below.
    			blinkingLess = !blinkingLess;
                cdLeft = Random.Range(cdBlink * 0.5f, cdBlink);
            }
            else
            {
                if(blinkingLess)
                {
                    cdLeft = Random.Range(cdOpen * 0.5f, cdOpen);
                }
                else
                {
                    cdLeft = Random.Range(cdOpenLess * 0.5f, cdOpenLess);
                }
            }

            foreach(GameObject obj in eyesClosed)
            {
                obj.GetComponent<SpriteRenderer>().enabled = blinking;
            }
            foreach(GameObject obj in pupils)
            {
                obj.GetComponent<SpriteRenderer>().enabled = !blinking;
            }
            foreach(GameObject obj in eyes)
            {
                obj.GetComponent<SpriteRenderer>().enabled = !blinking;
            }

		}
	}
}
