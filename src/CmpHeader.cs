/*
 * Top-of-panel header for currency and quest. Awake finds the widgets. SetContent hands the
 * PanelPlayer on to the quest icon's ButtonCharQuest. UpdateHeader refreshes the quest details and
 * then both currency labels.
 */
using UnityEngine;

public class CmpHeader : MonoBehaviour
{
    private UISprite spriteQuest;
    private UISprite spriteNotif;

    private UILabel labelGold;
    private UILabel labelEpicCoins;
    private UILabel labelQuestProgress;

    private UIWidget containerGold;
    private UIWidget containerQuest;
    private UIWidget containerEpicCoins;

    private PanelPlayer panel;

    private void Awake()
    {
        containerGold       = transform.FindChild("containerGold").GetComponent<UIWidget>();
        containerQuest      = transform.FindChild("containerQuest").GetComponent<UIWidget>();
        containerEpicCoins  = transform.FindChild("containerEpicCoins").GetComponent<UIWidget>();

        labelGold           = containerGold.transform.FindChild("labelGold").GetComponent<UILabel>();
        labelEpicCoins      = containerEpicCoins.transform.FindChild("labelAmount").GetComponent<UILabel>();
        labelQuestProgress  = containerQuest.transform.FindChild("spriteQuest").FindChild("labelProgress").GetComponent<UILabel>();
        spriteQuest         = containerQuest.transform.FindChild("spriteQuest").GetComponent<UISprite>();
        spriteNotif         = spriteQuest.transform.FindChild("spriteNotif").GetComponent<UISprite>();
    }

    public void SetContent(PanelPlayer _panel)
    {
        this.panel = _panel;
        spriteQuest.GetComponent<ButtonCharQuest>().panel = panel;
    }

    public void InitQuestDetails()
    {
        spriteQuest.gameObject.SetActive( Game.QuestM.GetQuest() != null );
        // Progress from 0 to 1 becomes a rounded percentage; for example, 0.456 shows "46%".
        labelQuestProgress.text = Mathf.Round(Game.QuestM.GetQuestProgress() * 100f).ToString() + "%";
        spriteQuest.spriteName = Game.UI.GetQuestIconName(true);
        // Checks the sprite component's enabled flag, not the active state set above. The dot
        // shows once progress reaches 1.
        spriteNotif.gameObject.SetActive(spriteQuest.enabled && Game.QuestM.GetQuestProgress() >= 1f);
    }

    public void UpdateGold()
    {
        labelGold.text = Game.PlayerM.CurPlayer.CurrencyGold.ToString();
        labelEpicCoins.text = Game.PlayerM.CurPlayer.CurrencyEpicCoins.ToString();
        // Coins are highlighted when the epic wallet (key item 0) is full.
        labelEpicCoins.color = Game.PlayerM.CurPlayer.CurrencyEpicCoins >= Game.KeyItemM.GetKeyItemValue((int)E.KeyItems.WalletCapacity, false) ? Utils.HexToColor(GameDetails.UIColors[(int)E.UIColors.Purple]) : Color.white;
        // The epic coin display is hidden when the player has zero epic coins.
        containerEpicCoins.gameObject.SetActive( Game.PlayerM.CurPlayer.CurrencyEpicCoins > 0 );
    }

    public void UpdateHeader() { InitQuestDetails(); UpdateGold(); }
}
