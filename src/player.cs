/*
 * Controls the player character: each frame, unless taking damage or dead, it reads keyboard or
 * on-screen button input, moves and flips the body, checks ground contact and switches animator
 * layer 1 for air or ground. Jumps need the Jump flag, which isGround sets on ground contact and a
 * jump clears. Each hit costs 10 health through statBar, followed by a blinking invulnerable
 * window, and the dead event lets enemies drop their target.
 */
using System.Collections;
using UnityEngine;


public delegate void DeadEventHandler();

public class player : character
{
    private static player instance;

    private float direction;

    private bool move;

    private float btnHorizontal;

    
        public ikalnAdmobInterstitial iklanadmob;

    [SerializeField]
    private AudioSource audio;

    [SerializeField]
    private GameObject jumpAudio;

    private AudioSource jumpaudio;

    [SerializeField]
    private statBar healthStat;

    [SerializeField]
    private GameObject ui;

    [SerializeField]
    private GameObject iklan;

    private float timer;

    private bool immortal;

    [SerializeField]
    private float immortalTime;

    private SpriteRenderer spriteRenderer;

    //--------------Ground-----------//

    [SerializeField]
    private Transform[] groundPoint;

    [SerializeField]
    private float groundRadius;

    [SerializeField]
    private LayerMask whatIsGround;

    public Rigidbody2D MyRigidBody { get; set; }

    [SerializeField]
    private float jumpForce;

    //-------------Sliding--------------//

    public bool Slide { get; set; }

    //-------------Jumping--------------//
    public bool Jump { get; set; }

    public bool OnGround { get; set; }

    [SerializeField]
    private bool airControl;

    public bool isFalling
    {
        get
        {
            return MyRigidBody.velocity.y < 0;
        }
    }
    public event DeadEventHandler dead;

    public static player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<player>();
            }
            return instance;
        }
    }

    public override void Start()
    {
        audio = GetComponent<AudioSource>();
        jumpaudio = jumpAudio.GetComponent<AudioSource>();
        healthStat.Initialize();
        spriteRenderer = GetComponent<SpriteRenderer>();
        base.Start();
        MyRigidBody = GetComponent<Rigidbody2D>();
        
    }

    void Update()
    {
        if(!TakingDamage && !isDead)
        {
            float horizontal = Input.GetAxis("Horizontal");

            // While a button is held, btnHorizontal eases toward direction: at 60 fps the factor
            // is 2/60 ≈ 0.033, so each frame closes about 3% of the remaining gap.
            if (move)
            {
                btnHorizontal = Mathf.Lerp(btnHorizontal, direction, Time.deltaTime * 2);
                handleMovement(btnHorizontal);
                flip(direction);
            }
            else
            {
                handleMovement(horizontal);
                flip(horizontal);
            }

            // death runs every frame while the body stays at or below y = -14, which is what
            // advances its timer.
            if(transform.position.y <= -14)
            {
                death();
            }
            

            handleInput();
            // OnGround is refreshed after input handling, so jump and slide checks use the
            // previous frame's value.
            OnGround = isGround();
            handleLayer();
        }
       
    }

    public void OnDead()
    {
        if(dead != null)
        {
            dead();
        }
    }

    private void handleMovement(float horizontal)
    {
        if (isFalling)
        {
            // While falling the player moves to layer 10 and the animator gets land = true;
            // landBehaviour clears the flag on the ground and layerBehaviour restores layer 0.
            gameObject.layer = 10;
            myAnimator.SetBool("land", true);
        }

        if(!Attack && !Slide) {
            // Horizontal velocity is set only on the ground unless airControl is on; otherwise the
            // body keeps its current horizontal speed in the air.
            if (OnGround || airControl)
            {
                MyRigidBody.velocity = new Vector2(horizontal * movementSpeed, MyRigidBody.velocity.y);
            }
        }

        myAnimator.SetFloat("speed", Mathf.Abs(horizontal));
    }

    private void handleInput()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            myAnimator.SetTrigger("attack");
        }

        if(Input.GetKeyDown(KeyCode.LeftControl) && MyRigidBody.velocity!=Vector2.zero && OnGround)
        {
            myAnimator.SetTrigger("slide");
        }

        if (Input.GetKeyDown(KeyCode.Space) && !isFalling && Jump)
        {
            jumpaudio.Play();
            myAnimator.SetTrigger("jump");
            // The jump sets vertical velocity straight to 12, and clearing Jump blocks another
            // jump until isGround reports ground again.
            MyRigidBody.velocity = new Vector2(MyRigidBody.velocity.x, 12f);
            Jump = false;
        }

        if(Input.GetKeyDown(KeyCode.V))
        {
            audio.Play();
            myAnimator.SetTrigger("throw");
        }
    }

    private void flip(float horizontal)
    {
        if(horizontal > 0 && !facingRight || horizontal < 0 && facingRight)
        {
            changeDirection();
        }
    }

    private bool isGround()
    {
        // Ground is looked for only while not rising, so a body moving upward past a ledge is not
        // counted as grounded.
        if (MyRigidBody.velocity.y <= 0)
        {
            foreach (Transform point in groundPoint)
            {
                Collider2D[] colliders = Physics2D.OverlapCircleAll(point.position, groundRadius, whatIsGround);
                for (int i = 0; i < colliders.Length; i++)
                {
                    // The player's own collider is skipped; the first other collider within
                    // groundRadius of any point in groundPoint counts as ground.
                    if (colliders[i].gameObject != gameObject)
                    {
                        Jump = true;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private void handleLayer()
    {
        if (!OnGround)
        {
            myAnimator.SetLayerWeight(1, 1);
        }
        else
        {
            myAnimator.SetLayerWeight(1, 0);
        }
    }

    public override void throwKnife(int value)
    {
        // Value 1 throws only in the air and value 0 only on the ground; other combinations do
        // nothing.
        if ((!OnGround && value == 1) || (OnGround && value == 0))
        {
            base.throwKnife(value);
        }
    }

    public override bool isDead
    {
        get
        {
            
            // Reading isDead raises the dead event whenever health is 0 or less, so each read
            // during death notifies subscribers again.
            if(healthStat.CurrentVal <= 0)
            {
                OnDead();
            }
            return healthStat.CurrentVal <= 0;
        }
    }

    public override IEnumerator TakeDamage()
    {
        if (!immortal)
        {
            // Each hit removes 10; with a maximum of 100, for example, the tenth hit reaches 0 and
            // plays the dead animation instead of starting invulnerability.
            healthStat.CurrentVal -= 10;
            if (!isDead)
            {
                myAnimator.SetTrigger("damage");
                immortal = true;
                StartCoroutine(indicateImmortal());
                // immortal stays true for immortalTime seconds, so hits in that window change
                // nothing; indicateImmortal ends at its next loop check after the flag clears.
                yield return new WaitForSeconds(immortalTime);
                immortal = false;
            }
            else
            {
                myAnimator.SetLayerWeight(1, 0);
                myAnimator.SetTrigger("dead");
            }
        }
    }

    private IEnumerator indicateImmortal()
    {
        while (immortal)
        {
            spriteRenderer.enabled = false;
            // Hidden for 0.1 s, then shown for 0.1 s, so the sprite blinks five times per second.
            yield return new WaitForSeconds(0.1f);
            spriteRenderer.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override void death()
    {
        iklanadmob.showIt();
        timer += Time.deltaTime;
        // Time accumulates only across calls, so the ui appears after about 3 seconds of per-frame
        // calls, and the timer then restarts.
        if (timer >= 3)
        {
            ui.gameObject.SetActive(true);
            timer = 0;
        }
    }

    public void dontGiveUp()
    {
        healthStat.CurrentVal = healthStat.MaxVal;
        ui.gameObject.SetActive(false);
        MyRigidBody.velocity = Vector2.zero;
        myAnimator.SetTrigger("idle");
        transform.position = new Vector3(-0.1f, 7.9f, 0f);
    }

    /////////////////Tombol///////////////
    public void BtnMove(float direction)
    {
        this.direction = direction;
        // move makes Update use the eased button value instead of the keyboard axis until
        // BtnStopMove clears it.
        move = true;
    }

    public void BtnSlide()
    {
        if (MyRigidBody.velocity != Vector2.zero && OnGround)
        {
            myAnimator.SetTrigger("slide");
        }
    }

    public void BtnAttack()
    {
        myAnimator.SetTrigger("attack");
    }

    public void BtnKunai()
    {
        audio.Play();
        myAnimator.SetTrigger("throw");
    }

    public void BtnJump()
    {
        if (!isFalling && Jump)
        {
            jumpaudio.Play();
            myAnimator.SetTrigger("jump");
            MyRigidBody.velocity = new Vector2(MyRigidBody.velocity.x, 12f);
            Jump = false;
        }
    }

    public void BtnStopMove()
    {
        direction = 0f;
        btnHorizontal = 0;
        move = false;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "coin")
        {
            // Each coin adds 1 to the saved "coins" total that lockOrUnlock spends and to the
            // scene counter, whose setter updates the label.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1);
            gameManager.Instance.CollectedCoint += 1;
            Destroy(other.gameObject);
        }
    }
}
