/*
 * Pulses the prompt text's alpha every frame, starts a delayed load of scene 1 while any touch is
 * held, and quits on Escape.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TitleScreen : MonoBehaviour
{
    public GUIText taptostart;

    public void Update()
    {
        // The sine of time times 3 repeats about every 2.1 seconds, swinging between -1 and 1.
        float alpha = Mathf.Sin(Time.time * 3);
        Color textColor = taptostart.color;
        textColor.a = alpha;
        taptostart.color = textColor;

        int heldTouches = 0;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                heldTouches++;
        }
        // Runs on every frame a touch stays down, so each such frame starts another delayed load.
        if (heldTouches > 0)
            StartCoroutine_Auto(Gecikme());

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public IEnumerator Gecikme()
    {
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(1);
    }
}
