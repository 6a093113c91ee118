/*
 * Launches an object tagged "Player" upward while it stays inside the pad's trigger. The pad snaps
 * the player onto the pad's position and calls PlayerMovement.AddForce, with a strength chosen by
 * jumpType. After each launch the canBeTriggered gate locks the pad, its sprites take
 * DeactiveColor and its feedback plays. A coroutine reopens the pad and restores ActiveColor 1.18
 * seconds later. In the editor, gizmos draw each pad type's launch as a vertical line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

[RequireComponent(typeof(BoxCollider2D))]
public class JumpPad : MonoBehaviour
{
    public JumpPadType jumpType;
    public Vector2 jumpToPosition;
    public Color ActiveColor;
    public Color DeactiveColor;
    /// <summary>
    /// Gate read by Jump: true means the pad is ready, false while a cooldown is running.
    /// </summary>
    private bool canBeTriggered = false;
    private SpriteRenderer background;
    private SpriteRenderer triangle;
    private MMFeedbacks padFeedback;

    private void Start()
    {
        canBeTriggered = true;
        // The three children are found by exact name, so a renamed or missing child makes Start
        // fail here.
        background = transform.Find("Sprite_Background").GetComponent<SpriteRenderer>();
        triangle = transform.Find("Sprite_Triangle").GetComponent<SpriteRenderer>();
        padFeedback = transform.Find("JumpPad_Feedback").GetComponent<MMFeedbacks>();
        padFeedback.Initialization();

        ActivateJumpPadSprite();
    }

    // Jump if the player comes in contact with the pad
    private void OnTriggerStay2D(Collider2D collision)
    {
        // OnTriggerStay2D fires on every physics step while the player overlaps, so the
        // canBeTriggered gate in Jump is what limits this to one launch per cooldown.
        if (collision.tag == "Player")
        {
            Jump(collision.gameObject);
        }
    }

    // Starts the Jump to the next level
    private void Jump(GameObject player)
    {
        if (!canBeTriggered)            // If it hasn't recharged, don't jump
            return;

        canBeTriggered = false;                 // Set it to false, so after 1 contact, it can't be triggered again
        var playerMovement = player.GetComponent<PlayerMovement>();

        DeactivateJumpPadSprite();
        StartCoroutine(Cooldown());

        // Snapping to the pad first makes every launch start from the pad's center, wherever the
        // contact happened.
        player.transform.position = transform.position;           // Teleport the player
        // A small pad sets an upward velocity of 32 and a super pad 38; any other jumpType only
        // teleports the player.
        if (jumpType == JumpPadType.small)
            playerMovement.AddForce(32.0f);
        else if (jumpType == JumpPadType.super)
            playerMovement.AddForce(38.0f);
    }

    // Cooldown of an active block after 1-hit from player
    private IEnumerator Cooldown()
    {
        padFeedback.PlayFeedbacks();
        // The pad stays locked for 1.18 seconds after its feedback starts, then unlocks and
        // recolors itself.
        yield return new WaitForSeconds(1.18f);
        canBeTriggered = true;                      
        ActivateJumpPadSprite();
    }

    #region HELPER FUNCTIONS
    protected virtual void OnDrawGizmos()
    {
        // The 7 and 10.75 heights are fixed editor markers and are not computed from the 32 or 38
        // forces.
        if (jumpType == JumpPadType.small)
        {
            MMDebug.DrawGizmoPoint(transform.position, 0.2f, Color.red);
            Gizmos.color = Color.white;
            Gizmos.DrawLine(transform.position, new Vector2(transform.position.x, transform.position.y + 7f));
            MMDebug.DrawGizmoPoint(new Vector2(transform.position.x, transform.position.y + 7f), 0.2f, Color.red);
        }
        else if (jumpType == JumpPadType.super)
        {
            MMDebug.DrawGizmoPoint(transform.position, 0.2f, Color.red);
            Gizmos.color = Color.white;
            Gizmos.DrawLine(transform.position, new Vector2(transform.position.x, transform.position.y + 10.75f));
            MMDebug.DrawGizmoPoint(new Vector2(transform.position.x, transform.position.y + 10.75f), 0.2f, Color.red);
        }
    }

    void ActivateJumpPadSprite()
    {
        
        background.color = ActiveColor;
        triangle.color = ActiveColor;
    }

    void DeactivateJumpPadSprite()
    {
        background.color = DeactiveColor;
        triangle.color = DeactiveColor;

    }
    #endregion
}
