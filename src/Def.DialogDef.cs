/*
 * Pairs a dialog ID with its lines of text and an icon name.
 */
using UnityEngine;

public class DialogDef{

    public int id;
    public string[] text;
    public string iconName;

    public DialogDef(int _id, string[] dialog, string icon)
    {
        id = _id;
        text = dialog;
        iconName = icon;
    }
}
