/*
 * Holds rotation-axis mode, sensitivity and angle limits with the same defaults as CPlayer, but
 * has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// Lists the component under Camera-Control in the editor's Add Component menu.
/// </summary>
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;
}
