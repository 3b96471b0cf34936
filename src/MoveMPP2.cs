/*
 * Eases this object's rigidbody transform toward poses handed to SetTankInformation, blending
 * position and rotation over a fixed window from wherever the tank stood when the pose arrived.
 * Update advances the blend each frame and snaps to the exact pose once the window has passed.
 */
using UnityEngine;

public class MoveMPP2 : MonoBehaviour
{
    private Rigidbody2D tank;

    private Vector3 _startPos;
    private Vector3 _destPos;
    private Quaternion _startRot;
    private Quaternion _destRot;
    private float _lastUpdateTime;

    /// <summary>
    /// Length in seconds of each blend window.
    /// </summary>
    private float _timePerUpdate = .16f;

    void Start()
    {
        tank = GetComponent<Rigidbody2D> ();
        _startPos = tank.transform.position;
        _startRot = tank.transform.rotation;
        // Until the first pose arrives the tank holds where it was placed.
        _destPos = _startPos;
        _destRot = _startRot;
        _lastUpdateTime = Time.time;
    }

    public void SetTankInformation(float x, float y, float angle)
    {
        // Starting from the current transform, not the previous destination, lets a pose that
        // arrives mid-blend carry on from where the tank is drawn, without a jump.
        _startPos = tank.transform.position;
        _startRot = tank.transform.rotation;
        _destPos = new Vector3(x, y, 0);
        _destRot = Quaternion.Euler(0, 0, angle);
        _lastUpdateTime = Time.time;
    }

    void Update()
    {
        // Fraction of the window elapsed, e.g. 0.08 s after a call gives 0.08 / 0.16 = 0.5,
        // halfway.
        float lerpVal = (Time.time - _lastUpdateTime) / _timePerUpdate;
        if (lerpVal <= 1)
        {
            tank.transform.position = Vector3.Lerp(_startPos, _destPos, lerpVal);
            tank.transform.rotation = Quaternion.Slerp(_startRot, _destRot, lerpVal);
            return;
        }
        // Past the window the pose is set exactly.
        tank.transform.position = _destPos;
        tank.transform.rotation = _destRot;
    }
}
