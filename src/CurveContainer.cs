using UnityEngine;

/// <summary>
/// Shared animation curves, indexed by AnimationCurveType. Both run over 0..1 and hold their last
/// value past 1.
/// </summary>
public static class CurveContainer
{
    public enum AnimationCurveType
    {
        Jump,
        Shock
    }

    public static AnimationCurve[] At = new AnimationCurve[]
    {
        // Jump: up to the peak at the half and back down to the start.
        new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)),
        // Shock: quickly to the top, then settles back to 0.6 (scale 1 between 0.25 and 1.5).
        new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(1f, 0.6f))
    };
}
