// Stand-in for NGUI's TweenRotation: tweens the object's local rotation between the Euler angles "from" and
// "to" (the angles are interpolated, so a turn of more than 180 degrees goes the long way as asked).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
