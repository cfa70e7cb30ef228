/*
 * Breakable sprite that takes MaxHealth hits. Each hit shows a damage sprite chosen by the
 * fraction of health lost. The hit that reaches zero plays breakAnimation, invokes OnBreak and
 * hides the renderer. Hits come either from the player's attack (AttackToBreak) or from a left
 * click inside an offset rectangle. There is no Update, so UpdateClickBreakable must be called
 * from elsewhere each frame. OnEnable restores position, renderer and health so the object can be
 * reused.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SpriteRenderer))]
public class ClickBreakable : MonoBehaviour
{
    private SpriteRenderer theRenderer;
    /// <summary>
    /// Hides the inherited transform property with a field assigned in Awake.
    /// </summary>
    public Transform transform; // Class specific for effects

    [SerializeField] public Vector2 clickRectSize;
    [SerializeField] public Vector2 clickRectOffset;
    [SerializeField] public int MaxHealth;

    [System.NonSerialized] private Rect clickRect;
    [System.NonSerialized] public int CurHealth;
    [System.NonSerialized] private Vector3 StartPos;
    
    public Sprite[] healthSprites;
    [Tooltip("Postfix of _breakAnim on the anim sprites")]
    public Sprite[] breakAnimation;
    [Tooltip("Frame Delay in (sec) for the break animation")]
    public float FrameDelay;
    [System.NonSerialized]
    private System.Action OnBreak;
    [SerializeField]
    public bool AttackToBreak;
    [System.NonSerialized]
    private bool CanAttack = false;
    void Awake()
    {
        transform = GetComponent<Transform>();
        StartPos = transform.localPosition;

        theRenderer = transform.GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
        transform.localPosition = StartPos;
        theRenderer.enabled = true;
        CurHealth = MaxHealth;
        clickRect.size = clickRectSize;
        SetHealthSprite();
    }

    public void UpdateClickBreakable()
    {
        // Counts only the transition into attacking, so a held attack hits once. The latch starts
        // unarmed, so a non-attacking frame must come first.
        if (AttackToBreak && Game.PlayerM.Controller.isAttacking &&CanAttack)
        {
            CanAttack = false;
            Hit();
        }
        else if (AttackToBreak && !Game.PlayerM.Controller.isAttacking && !CanAttack)
        {
            CanAttack = true;
        }
        else if (!AttackToBreak && Input.GetMouseButtonDown(0))
        {
            // Rect.Contains on a Vector3 tests only x and y, so the camera's z here does not
            // matter.
            UpdateClickBreakable(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
    }

    public void UpdateClickBreakable(Vector3 clickPos)
    {
        // The size comes from OnEnable; the center is recomputed on each check so the rectangle
        // follows the object.
        clickRect.center = transform.position + (new Vector3(clickRectOffset.x, clickRectOffset.y, 0f));

        if (clickRect.Contains(clickPos)) 
        {
            Hit();
        }
    }

    public void Hit() {
        // Once health is below zero neither branch matches, so the break coroutine starts only
        // once.
        CurHealth--;

        if (CurHealth > 0)
        {
            SetHealthSprite();
        }
        else if (CurHealth == 0)
        {
            StartCoroutine("BreakAnimCR");
        }
    }

    IEnumerator BreakAnimCR()
    {
        if (breakAnimation.Length > 0)
        {
            int CurrentFrameIndex = 0;

            // Shows frames 0 through Length-2, each for FrameDelay seconds; with four frames,
            // three are shown before OnBreak.
            while (CurrentFrameIndex < breakAnimation.Length - 1)
            {
                theRenderer.sprite = breakAnimation[CurrentFrameIndex];
                CurrentFrameIndex++;
                yield return new WaitForSeconds(FrameDelay);
                
            }
        }
        if (OnBreak != null)
            OnBreak();

        theRenderer.enabled = false;
    }

    private void SetHealthSprite()
    {
        // With MaxHealth 4 and four sprites, health 4, 3, 2 and 1 give indices 0, 1, 2 and 3. The
        // clamp matters only at zero health.
        float percentHealth = (float)CurHealth / (float)MaxHealth;
        int index = Mathf.RoundToInt(healthSprites.Length * (1f - percentHealth));

        if (index > healthSprites.Length - 1)
        {
            index = healthSprites.Length - 1;
        }

        theRenderer.sprite = healthSprites[index];
    }
}
