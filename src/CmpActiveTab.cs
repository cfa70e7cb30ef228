/*
 * Base for player-panel tabs: it stores the PanelPlayer from SetContent and has empty virtual Init
 * and UpdateSelected for subclasses.
 */
using UnityEngine;

public class CmpActiveTab : MonoBehaviour
{
    [HideInInspector]
    public PanelPlayer panelPlayer;

    public virtual void Init() { }
    public virtual void UpdateSelected(int _id) { }

    public void SetContent(PanelPlayer panel)
    {
        this.panelPlayer = panel;
    }
}
