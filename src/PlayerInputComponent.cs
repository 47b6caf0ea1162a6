/*
 * Turns keyboard, button and mouse-wheel input into player actions. Update reads the horizontal
 * axis and the scroll each frame and dispatches at most one action per frame. FixedUpdate passes
 * the stored axis to the movement component. isListeningForInput, cleared while paused, gates both
 * actions and movement, but Escape always toggles pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInputComponent : IrisComponent
{
    private float horizontalMove = 0f;
    private float mouseScroll = 0f;
    public IrisMovementComponent irisMovementComponent;
    public IrisSwordComponent irisSwordComponent;
    public SwordRotate ringOfSwords;

    public bool isGamePaused = false;
    private bool isSwitching = false;
    private bool isListeningForInput = false;

    public override void Start()
    {
        isListeningForInput = true;
        isSwitching = false;
    }

    //Take in input from the three action functions
    public override void Update()
    {
        horizontalMove = Input.GetAxisRaw("Horizontal");
        mouseScroll = Input.mouseScrollDelta.y;

        // Actions are checked in the order attack, jump, roll, switch left, switch right, and the
        // first match wins.
        if (Input.anyKeyDown || mouseScroll != 0)
        {
            if (isListeningForInput == true)
            {
                if (Input.GetButtonDown("SwordAttack"))
                {
                    irisSwordComponent.Attack();
                }
                else if (Input.GetButtonDown("Jump"))
                {
                    irisMovementComponent.Jump();
                }
                else if (Input.GetButtonDown("DodgeRoll"))
                {
                    irisMovementComponent.DodgeRoll();
                }
                else if (Input.GetButtonDown("SwitchSwordLeft") || mouseScroll > 0)
                {
                    // Returning here ends Update for this frame, so an Escape press in the same
                    // frame is not seen.
                    if (isSwitching == true)
                    {
                        return;
                    }

                    // A positive scroll switches left and a negative one switches right. The
                    // coroutine holds isSwitching for 0.4 s, so switch input during that time is
                    // dropped.
                    StartCoroutine(SwitchSwordCooldown(-1));
                }
                else if (Input.GetButtonDown("SwitchSwordRight") || mouseScroll < 0)
                {
                    if (isSwitching == true)
                    {
                        return;
                    }

                    StartCoroutine(SwitchSwordCooldown(1));
                }
              

            }
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // The flag flips before the coroutine starts, and PauseGame reads it to choose whether
            // to pause or resume.
            isGamePaused = !isGamePaused;
            StartCoroutine(PauseGame());
        }
    }

    private IEnumerator PauseGame()
    {
        if (isGamePaused == true)
        {
            irisBase.locator.GetUI().Pause();
            DisablePlayerInput();

            
        }
        else
        {
            irisBase.locator.GetUI().Unpause();
            EnablePlayerInput();
        }
        yield return new WaitForSeconds(0.01f);
    }

    public void EnablePlayerInput()
    {
        isListeningForInput = true;
    }
    public void DisablePlayerInput()
    {
        isListeningForInput = false;
    }
    //Call the movement component
    //We use horizontal move instead of Input.GetAxis("Horizontal") so that fixedUpdate is called
    public override void FixedUpdate()
    {
        if (isListeningForInput == false)
        {
            return;
        }
        
        // Nonzero input strictly between -0.6 and 0.6 skips Move entirely. An input of exactly 0
        // still calls Move, which slows the player toward zero.
        if (horizontalMove != 0 && horizontalMove > -0.6f && horizontalMove < 0.6f)
        {
            return;
        }

        // With input 1 and a 0.02 s step, Move receives 0.02 and turns it into a target x speed of
        // 0.02 × 120 × 10 = 24.
        irisMovementComponent.Move(horizontalMove * Time.fixedDeltaTime);
    }

    private IEnumerator SwitchSwordCooldown(int swordDirection)
    {
        isSwitching = true;

        irisSwordComponent.SwitchSwords(swordDirection);
        // Only 1 rotates the ring right; any other direction rotates it left.
        if (swordDirection == 1)
        {
            StartCoroutine(irisBase.locator.GetUI().ringOfSwords.RotateObjectRight());
        }
        else
        {
            StartCoroutine(irisBase.locator.GetUI().ringOfSwords.RotateObjectLeft());
        }
        yield return new WaitForSeconds(0.4f);
        isSwitching = false;
    }
}
