using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LevelRestarter : MonoBehaviour
{
    public IEnumerator OnMouseDown()
    {
        // WaitForSeconds runs on scaled time, so timeScale is restored first.
        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        Application.LoadLevel(Application.loadedLevel);
    }
}
