/*
 * On colliding with an object named "Engel", shows the Resim texture, waits one second, then
 * reloads the current level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EngelScriptii : MonoBehaviour
{
    public GUITexture Resim;

    /// <summary>
    /// Unity runs this collision handler as a coroutine, so the one-second wait does not block the
    /// game.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "Engel")
        {
            Resim.enabled = true;
            yield return new WaitForSeconds(1f);
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
