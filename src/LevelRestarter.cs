/*
 * On click, restores normal time scale, waits one second, then reloads the current scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelRestarter : MonoBehaviour
{
    public IEnumerator OnMouseDown()
    {
        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        Application.LoadLevel(Application.loadedLevel);
    }
}
