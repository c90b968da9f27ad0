/*
 * Serializable holder for a float zoom scale and an integer flock-count condition, both defaulting
 * to 0.
 */
using System;
[Serializable]
public class CameraData
{
    public float ZoomScale = 0f;  //缩放大小
    public int ZoomCondition_FlockNum = 0;

}
