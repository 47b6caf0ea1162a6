using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class IrisMovementComponent : IrisComponent
{
    [SerializeField] public float m_JumpForce = 400f;
    [Range(0, 0.3f)][SerializeField] private float m_MovementSmoothing = .05f;	
    [SerializeField] private bool m_AirControl = false;
    [SerializeField] private LayerMask m_WhatIsGround;
    [SerializeField] private Transform m_GroundCheck;

    /// <summary>
    /// World units around m_GroundCheck that count as standing.
    /// </summary>
    const float k_GroundedRadius = .2f;

    public bool m_Grounded;

    private bool m_FacingRight = true;
    private Vector3 m_Velocity = Vector3.zero;

    public float runSpeed = 120;

    [Header("Events")]
    [Space]

    public UnityEvent OnLandEvent;

    [System.Serializable]
    public class BoolEvent : UnityEvent<bool> { }

    //JUMP
    private int extraJumps = 0;
    private int addJump = 0;
    public int extraJumpsValue = 1;
    private int maxJumps = 2;
    private bool isBouncing = false;
    public bool canJump = true;
    public Rigidbody2D m_Rigidbody2D;

    //DODGE ROLL
    public float rollDistance = 0.2f;
    public float dodgeCooldown = 0.2f;
    public IrisSwordComponent irisSwordComponent;
    public ParticleSystem dust;
    private bool isRolling = false;

    public override void Start()
    {
        if (OnLandEvent == null)
            OnLandEvent = new UnityEvent();

        irisBase.animator.SetBool("canAttack", false);
    }

    public override void FixedUpdate()
    {
        bool wasGrounded = m_Grounded;
        // Grounded is recomputed from scratch every physics step.
        m_Grounded = false;

        // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
        // reference is used so that we are able to be standing on another rigidbody
        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
        for (int i = 0; i < colliders.Length; i++)
        {
            // Her own collider is skipped so she never counts as standing on herself.
            if (colliders[i].gameObject != gameObject)
            {
                m_Grounded = true;
                // OnLandEvent fires only on the step where she goes from airborne to grounded,
                // once however many ground colliders she touches.
                if (!wasGrounded)
                    OnLandEvent.Invoke();
                break;
            }
        }
    }

    public override void Update()
    {


        irisBase.animator.SetFloat("VelocityY", m_Rigidbody2D.velocity.y);
        irisBase.animator.SetFloat("Speed", Mathf.Abs(m_Rigidbody2D.velocity.x));


        if (m_Grounded)
        {
            //These are just trigger values
            irisBase.animator.SetBool("IsJumpingAgain", false);
            irisBase.animator.SetBool("IsFalling", false);
            irisBase.animator.SetBool("canAttack", true);
            canJump = true;
            addJump = 0;
        }
        else
        {
            irisBase.animator.SetBool("isGrounded", false);
        }

        // Below -4 units/s downward she counts as falling, which also blocks attacks.
        if (m_Rigidbody2D.velocity.y <= -4f) {
            irisBase.animator.SetBool("IsJumpingAgain", false);
            irisBase.animator.SetBool("IsJumping", false);
            irisBase.animator.SetBool("canAttack", false);
           irisBase.animator.SetBool("IsFalling", true); 
        }
    }

    //Move the player
    public void Move(float horizontalMove)
    {
        // Example: full input 1 × 120 × fixedDeltaTime 0.02 = 2.4, then × 10 gives a target of 24
        // units/s.
        horizontalMove = horizontalMove * runSpeed;


        //Move the character by finding the target velocity
        Vector3 targetVelocity = new Vector2(horizontalMove * 10f, m_Rigidbody2D.velocity.y);
        // And then smoothing it out and applying it to the character
        m_Rigidbody2D.velocity = Vector3.SmoothDamp(m_Rigidbody2D.velocity, targetVelocity, ref m_Velocity, m_MovementSmoothing);

        // If the input is moving the player right and the player is facing left...
        if (horizontalMove > 0 && !m_FacingRight)
        {
            // ... flip the player.
            Flip();
        }
        // Otherwise if the input is moving the player left and the player is facing right...
        else if (horizontalMove < 0 && m_FacingRight)
        {
            // ... flip the player.
            Flip();
        }
    }

    public void Jump()
    {
        //JUMP 
        //Cannot chain jumps off the ground -- if player is standing
        if (m_Grounded)
        {
            // Replaces the whole velocity, so horizontal speed is zeroed when the jump starts.
            m_Rigidbody2D.velocity = Vector2.up * m_JumpForce;
            irisBase.locator.GetAudio().PlayJumpSound();
            irisBase.animator.SetBool("IsJumping", true);
            irisBase.animator.SetBool("canAttack", true);
            addJump++;
        }
        else
        {
            //DOUBLE JUMP
            if (canJump == true)
            {
                m_Rigidbody2D.velocity = Vector2.up * m_JumpForce;
                irisBase.animator.SetBool("IsJumping", false);
                CreateDust();
                irisBase.locator.GetAudio().PlayDoubleJumpSound();
                irisBase.animator.SetBool("IsJumpingAgain", true);
                irisBase.animator.SetBool("canAttack", false);
                canJump = false;
            }
        }
    }

    private void Flip()
    {
        m_FacingRight = !m_FacingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    public bool GetIsPlayerFacingRight()
    {
        return m_FacingRight;
    }

    public void DodgeRoll()
    {
        if (!isRolling && m_Grounded == true)
        {
            isRolling = true;

            // Scales the current horizontal speed. With the default 0.2 × 10, the speed doubles.
            m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x * rollDistance * 10, m_Rigidbody2D.velocity.y);

            // A roll from standing still has no sound or animation but still starts the cooldown.
            if (m_Rigidbody2D.velocity.x != 0)
            {
                irisBase.locator.GetAudio().PlayRollSound();
                irisBase.animator.SetTrigger("Rolling");
            }
            StartCoroutine(DodgeCooldown());
        }

    }

    /// <summary>
    /// Blocks another roll for dodgeCooldown seconds of scaled time.
    /// </summary>
    private IEnumerator DodgeCooldown()
    {
        yield return new WaitForSeconds(dodgeCooldown);
        isRolling = false;
    }

    public void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "mushroom" && m_Grounded == false)
        {
            irisBase.locator.GetAudio().PlayMushroomJumpSound();
        }
    }

    private void CreateDust()
    {
        dust.Play();
    }

    private void PlayWalkSound1()
    {
        irisBase.locator.GetAudio().PlayWalk1();
    }

    private void PlayWalkSound2()
    {
        irisBase.locator.GetAudio().PlayWalk2();
    }

}
