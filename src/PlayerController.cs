/*
 * Drives the bunny's running and jumping, and exposes calls that change its speed, gravity,
 * velocity and animation, or stop it. Awake registers this instance and a new BunnyController on
 * GameManager, so anything reading them must run after it. Each Update first updates that
 * BunnyController, then sets the horizontal velocity and handles the tap. A tap starts a jump only
 * while grounded and jump-enabled. Any collision entry sets grounded, and EnableJump and
 * DisableJump toggle jump-enabled.
 */
using UnityEngine;

/// <summary>
/// The bunny: runs right at Speed, jumps on a tap while standing on something, and keeps rising
/// while the tap is held. Its timed effects live in the BunnyController that Awake creates.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float Speed;
    public float CarrotSpeedModification;
    public float RocheSpeedModification;
    public float ScorpionSpeedModification;
    public float CarrotBuffTime;
    public float RocheDebuffTime;
    public float ScorpionDebuffTime;
    public bool CarrotDisableGravity;
    public Vector3 AmadilloVelocity;
    public Vector3 ScorpionVelocity;
    public SpriteRenderer BunnySpriteRenderer;
    public float JumpVelocity;
    public float JumpHoldTime;

    private Rigidbody2D _body;
    private Animator _animator;
    private bool _grounded;
    private bool _jumpEnabled = true;
    private bool _jumping;
    private float _holdTimeLeft;

    public float Gravity
    {
        get { return _body.gravityScale; }
    }

    void Awake()
    {
        GameManager.Player = this;
        GameManager.Bunny = new BunnyController(this);
        _body = GetComponent<Rigidbody2D>();
        _animator = transform.FindChild("BunnySprite").GetComponent<Animator>();
    }

    void Update()
    {
        GameManager.Bunny.Update();

        // The run speed is reapplied every frame, overriding any x velocity set by Velocity. The
        // vertical part is kept so gravity still acts.
        _body.velocity = new Vector2(Speed, _body.velocity.y);

        if (Input.GetMouseButtonDown(0) && _grounded && _jumpEnabled)
        {
            _grounded = false;
            _jumping = true;
            _holdTimeLeft = JumpHoldTime;
            PlayAnimation("Jump");
        }

        // Holding the tap keeps the bunny rising until the hold time runs out.
        if (_holdTimeLeft > 0 && Input.GetMouseButton(0))
        {
            _holdTimeLeft -= Time.deltaTime;
            // With JumpHoldTime 0.2 and frames of 1/60 s, a held tap rises at JumpVelocity for
            // about 12 frames.
            _body.velocity = new Vector2(Speed, JumpVelocity);
        }
        else
        {
            // Releasing, or running out of time, zeroes the hold, so pressing again mid-air cannot
            // resume rising.
            _holdTimeLeft = 0;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision entry counts as landing, whatever side was hit.
        _grounded = true;
        if (_jumping)
        {
            _jumping = false;
            PlayAnimation("Run");
        }
        // Every object the bunny collides with gets PlayerOnPlatform.
        collision.gameObject.SendMessage("PlayerOnPlatform");
    }

    public void EnableJump()
    {
        _jumpEnabled = true;
    }

    public void DisableJump()
    {
        _jumpEnabled = false;
    }

    public void ChangeSpeed(float speed, bool boost)
    {
        Speed = speed;
    }

    public void RestoreSpeed(float speed)
    {
        Speed = speed;
    }

    public void DisableGravity(float scale)
    {
        _body.gravityScale = scale;
        // Vertical velocity is cleared along with the gravity change.
        _body.velocity = new Vector2(_body.velocity.x, 0);
    }

    public void EnableGravity(float scale)
    {
        _body.gravityScale = scale;
    }

    public void Velocity(Vector3 velocity)
    {
        _body.velocity = velocity;
    }

    public void PlayAnimation(string name)
    {
        _animator.Play(name);
    }

    public void Dead()
    {
        // Turning the component off stops Update, so the bunny no longer runs or jumps.
        enabled = false;
        _body.velocity = Vector2.zero;
    }
}
