using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the NGUI popups and keeps them stacked: the last one opened is the active popup, and
/// removing it makes the one beneath active again. Popups are prefabs under
/// Resources "UI/Popups/", named "popup" + the E.PopupList name (popupInfo, popupPrize...), and are
/// made children of the UI camera.
/// </summary>
public class PopupManager
{
    private const string kPopupPath = "UI/Popups/popup";

    /// <summary>
    /// One open popup and the callback its opener gave to SetActivePopup.
    /// </summary>
    private class OpenPopup
    {
        public GameObject popup;
        public Action callback;
    }

    private List<OpenPopup> openPopups = new List<OpenPopup>();

    /// <summary>
    /// The popup on top, or null when none is open.
    /// </summary>
    public static GameObject activePopup
    {
        get { return Game.PopupM.GetActivePopup(); }
    }

    public PopupManager()
    {
    }

    /// <summary>
    /// Opens a popup on top of the others and returns its object. isModal and hidePrevious only
    /// concern how NGUI draws it over what is beneath; no game logic depends on them, so nothing
    /// here acts on them. callback runs when the popup is removed with its callbacks.
    /// </summary>
    public GameObject SetActivePopup(E.PopupList popup, bool isModal = true, bool hidePrevious = false, Action callback = null)
    {
        GameObject go = CreatePopup(popup);
        OpenPopup entry = new OpenPopup();
        entry.popup = go;
        entry.callback = callback;
        openPopups.Add(entry);

        return go;
    }

    /// <summary>
    /// The popup's prefab made a child of the UI camera, not yet stacked.
    /// </summary>
    private GameObject CreatePopup(E.PopupList popup)
    {
        GameObject prefab = Resources.Load<GameObject>(kPopupPath + popup.ToString());
        GameObject go = NGUITools.AddChild(Game.UI.uiCamera.gameObject, prefab);
        go.name = "popup" + popup.ToString();
        return go;
    }

    /// <summary>
    /// Closes the popup on top. With doCallbacks the popup's own callBack and then the opener's
    /// callback run, after it is gone, so they may open the next popup.
    /// </summary>
    public void RemoveActivePopup(bool doCallbacks = true)
    {
        GameObject go = GetActivePopup();
        if (go == null)
        {
            return;
        }

        OpenPopup entry = openPopups[openPopups.Count - 1];
        openPopups.RemoveAt(openPopups.Count - 1);

        NGUIPopup nguiPopup = go.GetComponent<NGUIPopup>();
        Action popupCallback = nguiPopup != null ? nguiPopup.callBack : null;
        UnityEngine.Object.Destroy(go);

        if (doCallbacks)
        {
            if (popupCallback != null)
            {
                popupCallback();
            }
            if (entry.callback != null)
            {
                entry.callback();
            }
        }
    }

    /// <summary>
    /// The popup on top, or null. Popups destroyed by their own buttons (the dungeon confirmation's
    /// no) are dropped from the stack here without their callbacks.
    /// </summary>
    public GameObject GetActivePopup()
    {
        while (openPopups.Count > 0 && openPopups[openPopups.Count - 1].popup == null)
        {
            openPopups.RemoveAt(openPopups.Count - 1);
        }

        return openPopups.Count > 0 ? openPopups[openPopups.Count - 1].popup : null;
    }

    /// <summary>
    /// Yes/no popup: parms holds the title and the description. isDialog shows a single OKAY
    /// button, which runs callBackNo. It is not stacked: its buttons run the callback and then
    /// destroy it, so a callback that removes the active popup removes the one beneath
    /// (PopupLegend, ButtonCharacterClearData, PopupSkills).
    /// </summary>
    public void CreateConfirmation(object[] parms, bool isDialog = false, Action callBackYes = null, Action callBackNo = null, string spriteBgName = null)
    {
        GameObject go = CreatePopup(E.PopupList.Confirmation);
        go.GetComponent<PopupConfirmation>().SetContents(parms, isDialog, callBackYes, callBackNo, spriteBgName);
    }

    public void CreateConfirmation(string title, string desc, bool isDialog = false, Action callBackYes = null, Action callBackNo = null)
    {
        CreateConfirmation(new object[] { title, desc }, isDialog, callBackYes, callBackNo);
    }

    /// <summary>
    /// A character's lines with their portrait. The game waits while it is shown and goes on when
    /// it is closed; the dialog counts as seen. A dialog already seen shows again only with the
    /// story option (PlayerDef.showStory) on.
    /// </summary>
    public void CreateCharDialog(DialogDef dialog)
    {
        if (Game.PlayerM.HasSeenDialog(dialog.id) && !Game.PlayerM.CurPlayer.showStory)
        {
            return;
        }

        Game.SoundM.Play2DSound(E.SoundList.UIDialog);
        Game.PlayerM.SawDialog(dialog.id);

        Game.Clock.Pause();
        GameObject go = SetActivePopup(E.PopupList.Dialog, true, false, Game.Clock.Resume);
        go.GetComponent<PopupInfo>().SetValues(string.Empty, string.Join("\n", dialog.text), dialog.iconName);
    }

    /// <summary>
    /// Confirmation used by the legendary (dungeon) gear; callback runs on yes. Unlike
    /// CreateConfirmation it is the active popup, which the callback removes (GearManager.EquipGear).
    /// </summary>
    public static void ShowDungeonConfirmation(string text, Action callback)
    {
        GameObject go = Game.PopupM.SetActivePopup(E.PopupList.Confirmation);
        go.GetComponent<PopupConfirmation>().SetContents(new object[] { "Confirm", text }, false, callback);
    }

    /// <summary>
    /// Opens one of the daily dungeon popups for the current dungeon.
    /// </summary>
    public static void ShowDungeonPopup(DungeonPopupType type)
    {
        DailyDungeonDef dungeon = Game.DailyDungeon;
        GameObject go;
        switch (type)
        {
            case DungeonPopupType.Main:
                go = Game.PopupM.SetActivePopup(E.PopupList.DungeonMain);
                PopupDungeonMain popupMain = go.GetComponent<PopupDungeonMain>();
                popupMain.Initialize();
                popupMain.SetContent(dungeon);
                break;
            case DungeonPopupType.Teaser:
            case DungeonPopupType.Final:
                go = Game.PopupM.SetActivePopup(E.PopupList.DungeonReward);
                PopupDungeonReward popupReward = go.GetComponent<PopupDungeonReward>();
                popupReward.Initialize();
                popupReward.ShowFinalPrize(dungeon, type == DungeonPopupType.Teaser);
                break;
            case DungeonPopupType.Mod:
                go = Game.PopupM.SetActivePopup(E.PopupList.DungeonMod);
                PopupDungeonMod popupMod = go.GetComponent<PopupDungeonMod>();
                popupMod.Initialize();
                popupMod.SetContent(dungeon);
                break;
            case DungeonPopupType.LevelSetDesc:
                // Fills itself in Awake from the current level set.
                Game.PopupM.SetActivePopup(E.PopupList.DungeonLevSetDesc);
                break;
            case DungeonPopupType.Fountain:
                go = Game.PopupM.SetActivePopup(E.PopupList.DungeonFountain);
                go.GetComponent<PopupFountain>().Init();
                break;
        }
    }

    /// <summary>
    /// The milestone prize popup of a dungeon chest.
    /// </summary>
    public static void ShowDungeonPrizePopup(int prizeId, bool firstPrize)
    {
        GameObject go = Game.PopupM.SetActivePopup(E.PopupList.DungeonReward);
        PopupDungeonReward popup = go.GetComponent<PopupDungeonReward>();
        popup.Initialize();
        popup.ShowNonFinalPrize(Game.MapM.GetPrizeDefByID(prizeId), firstPrize);
    }

    public static void ShowDungeonShop(DailyDungeonShop shop)
    {
        GameObject go = Game.PopupM.SetActivePopup(E.PopupList.DungeonShop);
        PopupDungeonShop popup = go.GetComponent<PopupDungeonShop>();
        popup.Initialize();
        popup.SetContent(shop);
    }

    /// <summary>
    /// Shows the server's current promotion, if one is running.
    /// </summary>
    public static void ShowPromoPopup()
    {
        GamePromo promo = Game.Server.Settings.CurrentPromo;
        if (!promo.Active)
        {
            return;
        }

        GameObject go = Game.PopupM.SetActivePopup(E.PopupList.Promo);
        go.GetComponent<PopupPromo>().SetContent(promo);
    }
}
