using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

/// <summary>
/// The three dash lanes. Each dash moves one lane, 3.9 units.
/// </summary>
public enum CurrentPosition { left, middle, right };

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MMSingleton<PlayerMovement>, MMEventListener<CorgiEngineEvent>
{
    protected Rigidbody2D rb;
    public GameObject playerSprite;
    public Light2D light2D;
    public CurrentPosition curPos;
    public float jumpForce = 10.0f;

    private bool gameHasStarted;
    private bool canDash;
    private bool canJump;
    /// <summary>
    /// Set by AddForce for 0.32 s and rechecked every frame, so input stays locked even if a timer
    /// sets canJump back.
    /// </summary>
    private bool addforceWait;          // Basically this prevents Player from jumping/dashing after a jump pad

    private MMFeedbacks JumpFeedback;
    private MMFeedbacks DashLeftFeedback;
    private MMFeedbacks DashRightFeedback;
    private MMFeedbacks DeathFeedback;

    protected override void Awake()
    {
        base.Awake();
        addforceWait = false;
        gameHasStarted = false;
        canDash = true;
        canJump = true;

        JumpFeedback = transform.Find("Feedback_PlayerJump").GetComponent<MMFeedbacks>();
        DashLeftFeedback = transform.Find("Feedback_PlayerDashLeft").GetComponent<MMFeedbacks>();
        DashRightFeedback = transform.Find("Feedback_PlayerDashRight").GetComponent<MMFeedbacks>();
        DeathFeedback = transform.Find("Feedback_PlayerDeath").GetComponent<MMFeedbacks>();

        JumpFeedback.Initialization(this.gameObject);
        DeathFeedback.Initialization(this.gameObject);

        rb = GetComponent<Rigidbody2D>();
        // Stays kinematic until the first jump or LevelStart, so the player hangs in place on the
        // title screen.
        rb.isKinematic = true;
        curPos = CurrentPosition.middle;
    }

    private void Update()
    {
        // If the Game hasn't started, onclick jump
        if (!gameHasStarted)
        {
            // && binds tighter than ||, so a mouse click ignores canJump here. Only the space key
            // checks it.
            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("space") && canJump)
            {
                StartGame();
                PlayerJump();
                return;
            }
        }

        // The rest of the game commands below, for keyboard and mouse
        if (addforceWait == true)
        {
            DisableMovement();
            return;
        }

        // Press onclick to jump
        if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("space"))
        {
            if (canJump)
            {
                StartGame();
                PlayerJump();
                return;
            }
        }

        if ( gameHasStarted && canDash && Input.GetButtonDown("A"))                      // Dash left
        {
            if (curPos == CurrentPosition.middle || curPos == CurrentPosition.right)
            {
                StartCoroutine(DashTimer());
                DashLeftFeedback.PlayFeedbacks();

                // The 0.08 s tween is shorter than the 0.15 s DashTimer, so a new dash cannot
                // begin mid-move.
                transform.LeanMove(new Vector3(transform.position.x - 3.9f, transform.position.y, transform.position.z), 0.08f).setOnStart(StartDash).setOnComplete(EndDash);
                
                // Lane state is updated right away, not when the tween finishes.
                if (curPos == CurrentPosition.middle)
                    curPos = CurrentPosition.left;
                else
                    curPos = CurrentPosition.middle;
                return;
            }
        }

        if (gameHasStarted && canDash && Input.GetButtonDown("D"))                      // Dash right
        {
            if (curPos == CurrentPosition.middle || curPos == CurrentPosition.left)
            {
                StartCoroutine(DashTimer());
                DashRightFeedback.PlayFeedbacks();

                transform.LeanMove(new Vector3(transform.position.x + 3.9f, transform.position.y, transform.position.z), 0.08f).setOnStart(StartDash).setOnComplete(EndDash);
                
                if (curPos == CurrentPosition.middle)
                    curPos = CurrentPosition.right;
                else
                    curPos = CurrentPosition.middle;
            }
        }
    }

    // Start of Dash, enable kinematic so the player doesn't fall
    void StartDash()
    {
        canDash = false;
        rb.isKinematic = true;
        // Clearing velocity holds the player level during the dash. EndDash leaves velocity at
        // zero, so the player starts falling from rest.
        rb.velocity = Vector2.zero;
    }

    // End of dash, player can fall again
    void EndDash()
    {
        rb.isKinematic = false;
    }

    // Check if player can dash, if not, wait till set timer
    IEnumerator DashTimer()
    {
        yield return new WaitForSeconds(0.15f);
        canDash = true;
    }

    // Starts Physics and Jump Feedback
    public void PlayerJump()
    {
        canJump = false;        // Player can't Jump anymore

        rb.isKinematic = false;
        StartCoroutine(JumpWait());

        // Velocity is set rather than added, so every jump gives the same upward speed whatever
        // the fall speed.
        rb.velocity = Vector2.up * jumpForce;       // The jumping itself
        JumpFeedback.PlayFeedbacks();
    }

    IEnumerator JumpWait()
    {
        // Jumps can be chained every 0.08 s.
        yield return new WaitForSeconds(0.08f);
        canJump = true;         // Reset jump so Player can Jump again
    }

    // Starts the game, don't lose this!
    public void StartGame()
    {
        if (gameHasStarted == false)
        {
            // The event also reaches this object's own OnMMEvent, which calls LevelBegin.
            CorgiEngineEvent.Trigger(CorgiEngineEventTypes.LevelStart);
            gameHasStarted = true;

        }

    }

    public void LevelBegin()
    {
        rb.isKinematic = false;
    }

    void Death()
    {
        DeathFeedback.PlayFeedbacks();
    }

    // Add extra force beyond normal jump (For Jump Pads)
    public void AddForce(float force)
    {
        addforceWait = true;        // Disable movement 

        rb.isKinematic = false;
        // Overwrites velocity like a normal jump, so the pad height does not depend on the
        // approach.
        rb.velocity = Vector2.up * force;

        StartCoroutine(AddForceWait());
    }

    IEnumerator AddForceWait()
    {
        yield return new WaitForSeconds(0.32f);
        addforceWait = false;       // Reenable movement
        EnableMovement();
    }

    // Disable movement (FOR JUMP PAD)
    void DisableMovement()
    {
        canDash = false;
        canJump = false;
    }

    // Enable movement
    void EnableMovement()
    {
        canDash = true;
        canJump = true;
        rb.isKinematic = false;
    }

    /// <summary>
    /// Used on scene change so the player stays still behind the transition.
    /// </summary>
    void StopMovement()                 // Used to stop the player
    {
        rb.velocity = Vector2.zero;
        rb.isKinematic = true;
    }

    private void OnEnable()
    {
        // We start listening for CorgiEngineEvents. When one gets broadcasted, OnMMEvent will be triggered
        this.MMEventStartListening<CorgiEngineEvent>();
    }

    private void OnDisable()
    {
        // We stop listening for CorgiEngineEvents.
        this.MMEventStopListening<CorgiEngineEvent>();
    }

    public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
    {
        switch (engineEvent.EventType)
        {
            case CorgiEngineEventTypes.LevelStart:              // Level Begin                
                LevelBegin();
                return;

            case CorgiEngineEventTypes.PlayerDeath:             // Player Death
                Death();
                return;

            case CorgiEngineEventTypes.LoadNextScene:
                StopMovement();
                return;
        }
    }

}
