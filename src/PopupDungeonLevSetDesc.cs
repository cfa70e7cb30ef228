/*
 * Shows the description of the current daily dungeon level set, then destroys itself when the
 * mouse button is down once more than 1.5 s have passed since its first Update.
 */
using UnityEngine;

public class PopupDungeonLevSetDesc : MonoBehaviour
{

    private float curTime;
    private float waitToCloseTime = 1.5f;

    public PopupDungeonLevSetDesc()
    {

    }

    void Awake()
    {
        Transform containerBG = transform.Find("containerBG");
        UILabel labelDesc = Utils.GetChildLabel(containerBG, "labelDesc");
        labelDesc.text = Game.DailyDungeon.curLevSet.levelSetDescription;
    }

    void Update()
    {
        curTime += Time.deltaTime;
        if (curTime > waitToCloseTime && Input.GetMouseButton(0))
        {
            Destroy(gameObject);
        }
    }
}
