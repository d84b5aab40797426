using System;
using UnityEngine;

[Serializable]
public class StoreLinkOpener : MonoBehaviour
{
    /// <summary>
    /// Unity calls this when the mouse is pressed over this object's collider, opening the store
    /// page.
    /// </summary>
    public virtual void OnMouseDown()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Velmetia.RealCarParking");
    }
}
