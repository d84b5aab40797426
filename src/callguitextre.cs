using System;
using UnityEngine;

/// <summary>
/// A rev-counter needle, turned by the engine's RPM that arabaKontrolCamaro hands it as Hiz.
/// </summary>
[Serializable]
public class callguitextre : MonoBehaviour
{
    public float Hiz;
    public float angleFactor = 0.05f;

    public void Update()
    {
        transform.localEulerAngles = new Vector3(0, 0, Mathf.Abs(Hiz) * angleFactor);
    }
}
