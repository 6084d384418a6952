using UnityEngine;

/// <summary>
/// 物体自转
/// </summary>
public class ObjRotation : MonoBehaviour
{
    // 自转的Z轴参数
    public float rotAngle = 1;

    void Update()
    {
        // Rotate applies these as per-frame increments, so the x and y terms also add up each
        // frame.
        transform.Rotate(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, rotAngle);
    }
}
