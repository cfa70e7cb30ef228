using UnityEngine;

/// <summary>
/// Scrolls a built enviro section toward the camera with the player's run; once its local z
/// passes posLoopZ it is put back at posStartZ, so two sections take turns.
/// </summary>
public class PrefabScroll : MonoBehaviour
{
    public float posStartZ;
    public float posLoopZ;

    void Update()
    {
        if (!Game.Clock.isPaused && Game.PlayerM.useRelativeSpeed)
        {
            Vector3 pos = transform.localPosition;
            pos.z -= Game.PlayerM.RelativeSpeed * Game.Clock.deltaTime;
            if (pos.z <= posLoopZ)
            {
                pos.z = posStartZ;
            }
            transform.localPosition = pos;
        }
    }
}
