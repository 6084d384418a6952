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
        // Turns about Z only; the x and y angles stay as placed.
        transform.Rotate(0, 0, rotAngle);
    }
}
