/*
 * Keeps a wheel angle: each Update, every touch inside the wheel texture adds its horizontal drag,
 * clamped to ±maximumSteeringAngle. With no such touch, the angle eases back to 0 at
 * wheelReleasedSpeed per second without overshooting.
 */
using System;
using UnityEngine;

/// <summary>
/// The on-screen steering wheel, turned by one thumb while the other works the pedals.
/// </summary>
[Serializable]
public class Steering : MonoBehaviour
{
    public GUITexture wheel;
    public float maximumSteeringAngle = 200;
    public float wheelReleasedSpeed = 350;
    private float wheelAngle;

    public void Update()
    {
        bool held = false;
        foreach (Touch touch in Input.touches)
        {
            if (wheel.HitTest(touch.position))
            {
                held = true;
                wheelAngle = Mathf.Clamp(wheelAngle + touch.deltaPosition.x, -maximumSteeringAngle, maximumSteeringAngle);
            }
        }
        if (!held)
            wheelAngle = Mathf.MoveTowards(wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
    }

    public float GetClampedValue()
    {
        // For example, -100 of 200 gives -0.5.
        return wheelAngle / maximumSteeringAngle;
    }
}
