/*
 * Smooths the device accelerometer each physics step and lets a caller capture the current
 * direction as a reference. After that, FixedAcceleration returns readings rotated so the
 * reference points along (0,0,-1). Calibrate and FixedAcceleration only read the static state that
 * an active instance's FixedUpdate fills.
 */
using UnityEngine;

// Calibrates the accelerometer

public class CalibrationManager: MonoBehaviour
{
    static Vector3 accel;
    static Vector3 prev;
    static Matrix4x4 calibrationMatrix;
    public static Vector3 accelerationSnapshot;
    static float kFilterFactor = 0.5F;
	// Use this for initialization
	void Start () {
	
	}

	public static void Calibrate()
	{
        accelerationSnapshot = accel;
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
        calibrationMatrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f)).inverse;
	}
	
	public static Vector3 FixedAcceleration()
	{
        // Adjust raw data using the calibration matrix.
        Vector3 fixedAcceleration = calibrationMatrix.MultiplyVector(accel);
        return fixedAcceleration;
	}
	
	void FixedUpdate ()
    {
        accel = Input.acceleration;
        // This is a low-pass blend of half the new unit reading and half the previous one.
        // Starting from prev (0,0,0), a steady (0,0,-1) gives (0,0,-0.5) and then (0,0,-0.75).
        accel = accel.normalized*kFilterFactor + (1.0f - kFilterFactor) * prev;
        prev = accel;
	}
}
