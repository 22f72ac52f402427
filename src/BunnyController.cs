/*
 * Tracks timed effects on the player (a carrot buff and rock, trap, scorpion, spider, eagle and
 * tremor hits) and combines them into the player's speed, gravity and jump state. Each hit or
 * collect method sets a flag and resets its timer. It saves the player's speed and gravity only if
 * no effect already alters them, then reapplies both from all active flags. Update must run every
 * frame: it advances each active timer and calls the matching return method at its limit, which
 * clears the flag and recomputes the state. ChangeSpeed and ChangeGravity always read every flag,
 * so overlapping effects resolve by priority, not arrival order.
 */
using UnityEngine;

public class BunnyController
{
    /// <summary>
    /// Player that every effect acts on; the transform, gameObject and Dead members forward to it.
    /// </summary>
    PlayerController _player;
    private bool _hittedACarrot;
    private float _timePassedInCarrot;
    private bool _hittedARock;
    private float _timePassedInRock;
    private bool _hittedATrap;
    private float _timePassedInTrap;
    public const float SPIDER_STUCK_TIME = 1;
    private const float TRAP_STUCK_TIME = 1;
    private bool _hittedAScorpion;
    private const float SCORPION_FLASH_TIME = 6;
    private float _timePassedScorpion;
    private bool _hittedASpider;
    private float _timePassedSpider;
    private const float EAGLE_STUCK_TIME = 1;
    private bool _hittedAEagle;
    private float _timePassedEagle;
    private Transform _eagleTransform;
    private const float TREMOR_STUCK_TIME = 1.5f;
    private bool _hittedTremor;
    private float _timePassedTremor;
    private TremorCollision _tremor;
    /// <summary>
    /// Upward velocity given to the bunny when a tremor spits it out.
    /// </summary>
    static Vector3 TREMOR_PUNT_VELOCITY = new Vector3(0, 50, 0);
    /// <summary>
    /// Kept after completion (autoRemoveOnComplete is false) so a later hit restarts it instead of
    /// building a new tween.
    /// </summary>
    private GoTween _blinking;
    /// <summary>
    /// Saved only when no speed effect is active, so a slowed or boosted speed is never stored as
    /// the base; ChangeSpeed restores it once every flag is clear.
    /// </summary>
    private float _originalSpeed;
    /// <summary>
    /// Saved under the same rule, and restored by ChangeGravity when no gravity-cancelling effect
    /// remains.
    /// </summary>
    private float _originalGravity;
    private bool _disableJumpPermanent;

    public BunnyController(PlayerController player)
    {
        this._player = player;
    }

    public Transform transform
    {
        get { return _player.transform; }
    }

    public GameObject gameObject
    {
        get { return _player.gameObject; }
    }

    public void Dead()
    {
        _player.Dead();
    }

    public void EnableJump()
    {
        // A permanent disable blocks re-enabling whatever the effect flags say.
        if (_disableJumpPermanent)
            return;
        // Stays off while any effect that stopped jumping still holds the bunny.
        if ((_hittedACarrot && _player.CarrotDisableGravity) || _hittedARock || _hittedATrap || _hittedASpider || _hittedAEagle || _hittedTremor)
            return;

        _player.EnableJump();
    }

    /// <summary>
    /// Each call overwrites the permanent flag, so a call with the default argument clears a
    /// permanent disable set earlier.
    /// </summary>
    public void DisableJump(bool permanent = false)
    {
        _disableJumpPermanent = permanent;
        _player.DisableJump();
    }

    /// <summary>
    /// A second carrot during the buff resets the timer without re-saving the base speed, because
    /// the carrot flag already counts as a speed change.
    /// </summary>
    public void CollectCarrot()
    {
        if (!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;

        if (!HasGravityChangeStillAffecting())
            _originalGravity = _player.Gravity;

        _hittedACarrot = true;
        _timePassedInCarrot = 0;
        // Jumping is only blocked when the carrot also cancels gravity, the same condition
        // EnableJump and ChangeGravity check.
        if (_player.CarrotDisableGravity)
            DisableJump();
            
        ChangeSpeed();
        ChangeGravity();
    }

    private void ReturnToNormalFromCarrot()
    {
        _hittedACarrot = false;
        if(_player.CarrotDisableGravity)
            EnableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    /// <summary>
    /// A rock slows the bunny but leaves gravity alone, so only the speed is saved.
    /// </summary>
    public void HitARock()
    {
        _player.PlayAnimation("Stumble");
        if(!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;
        _hittedARock = true;
        _timePassedInRock = 0;
        DisableJump();
        ChangeSpeed();
    }

    private void ReturnToNormalFromRock()
    {
        _hittedARock = false;
        _player.PlayAnimation("Run");
        EnableJump();
        ChangeSpeed();
    }

    /// <summary>
    /// Calls the player directly rather than DisableJump, leaving the permanent flag as it was.
    /// </summary>
    public void HitATrap()
    {
        if (!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;
        if (!HasGravityChangeStillAffecting())
            _originalGravity = _player.Gravity;
        _hittedATrap = true;
        _timePassedInTrap = 0;
        _player.DisableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    private void ReturnToNormalFromTrap()
    {
        _hittedATrap = false;
        EnableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    /// <summary>
    /// Slows and knocks back but leaves jumping on; GotPunted first ends any trap or spider hold so
    /// the velocity can take effect.
    /// </summary>
    public void HitAScorpion(Vector3 velocity)
    {
        if(!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;
        _hittedAScorpion = true;
        _timePassedScorpion = 0;
        // With six iterations each tween leg lasts a sixth of the debuff; a 3 second debuff gives
        // 0.5 seconds per leg.
        BlinkColor(_player.ScorpionDebuffTime, SCORPION_FLASH_TIME);
        GotPunted(velocity);
        ChangeSpeed();
    }

    private void ReturnToNormalFromScorpion()
    {
        _hittedAScorpion = false;
        ChangeSpeed();
    }

    /// <summary>
    /// Once a tween exists, later calls only restart it and ignore the new time and iteration, so
    /// the first call fixes the timing.
    /// </summary>
    public void BlinkColor(float time, float iteration)
    {
        if (_blinking != null)
        {
            _blinking.restart(true);
            return;
        }

        // Ping-pongs the sprite colour to green and back; iteration is truncated to an int for the
        // loop count.
        _blinking = Go.to(_player.BunnySpriteRenderer, time / iteration,
            new GoTweenConfig().colorProp("color", Color.green).setIterations((int)iteration, GoLoopType.PingPong));
        _blinking.autoRemoveOnComplete = false;
    }

    public void HitASpider()
    {

        if (!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;
        if (!HasGravityChangeStillAffecting())
            _originalGravity = _player.Gravity;
        _hittedASpider = true;
        _timePassedSpider = 0;
        _player.DisableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    private void ReturnToNormalFromSpider()
    {
        _hittedASpider = false;
        EnableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    /// <summary>
    /// Knockback only: no flag or timer, so speed and gravity are untouched.
    /// </summary>
    public void HitArmadillo(Vector3 velocity)
    {
        GotPunted(velocity);
    }

    /// <summary>
    /// Update pins the player to this transform every frame until EAGLE_STUCK_TIME passes.
    /// </summary>
    public void HitAEagle(Transform transform)
    {
        if (!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;
        if (!HasGravityChangeStillAffecting())
            _originalGravity = _player.Gravity;
        _hittedAEagle = true;
        _timePassedEagle = 0;
        _eagleTransform = transform;
        _player.DisableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    private void ReturnToNormalFromEagle()
    {
        _hittedAEagle = false;
        EnableJump();
        ChangeSpeed();
        ChangeGravity();
    }


    public void HitTremor(TremorCollision tremor)
    {
        
        if (!HasSpeedChangeStillAffecting())
            _originalSpeed = _player.Speed;
        if (!HasGravityChangeStillAffecting())
            _originalGravity = _player.Gravity;
        _hittedTremor = true;
        _timePassedTremor = 0;
        
        // Pulls the player into the tremor's mouth over 0.25 seconds and hides the sprite on
        // arrival; ReturnToNormalFromTremor shows it again.
        _player.transform.positionTo(0.25f, tremor.GetMouth().position).setOnCompleteHandler(x => { _player.BunnySpriteRenderer.enabled = false; });
        _tremor = tremor;
        _player.DisableJump();
        ChangeSpeed();
        ChangeGravity();
    }

    private void ReturnToNormalFromTremor()
    {

        _player.BunnySpriteRenderer.enabled = true;
        _hittedTremor = false;
        EnableJump();
        ChangeSpeed();
        ChangeGravity();

    }

    /// <summary>
    /// Timers are compared with &gt;=, so an effect ends on the first frame its elapsed time
    /// reaches the limit.
    /// </summary>
    public void Update()
    {
        if (_hittedACarrot)
        {
            _timePassedInCarrot += Time.deltaTime;
            if (_timePassedInCarrot >= _player.CarrotBuffTime)
                ReturnToNormalFromCarrot();
        }

        if (_hittedARock)
        {
            _timePassedInRock += Time.deltaTime;
            if (_timePassedInRock >= _player.RocheDebuffTime)
                ReturnToNormalFromRock();
        }

        if (_hittedATrap)
        {
            _timePassedInTrap += Time.deltaTime;
            if (_timePassedInTrap >= TRAP_STUCK_TIME)
                ReturnToNormalFromTrap();
        }
        if (_hittedAScorpion)
        {
            _timePassedScorpion += Time.deltaTime;
            if (_timePassedScorpion >= _player.ScorpionDebuffTime)
                ReturnToNormalFromScorpion();
        }
        if (_hittedASpider)
        {
            _timePassedSpider += Time.deltaTime;
            if (_timePassedSpider >= SPIDER_STUCK_TIME)
                ReturnToNormalFromSpider();
        }
        if (_hittedAEagle)
        {
            _timePassedEagle += Time.deltaTime;
            // Overrides the position every frame while held, so the bunny follows the eagle.
            _player.transform.position = _eagleTransform.position;
            if (_timePassedEagle >= EAGLE_STUCK_TIME)
                ReturnToNormalFromEagle();
        }
        if (_hittedTremor)
        {
            _timePassedTremor += Time.deltaTime;
            if (_timePassedTremor >= TREMOR_STUCK_TIME)
            {
                // Must come before the punt: GotPunted returns early while the tremor flag is
                // still set.
                ReturnToNormalFromTremor();
                _tremor.PlaySpitAnimation();
                GotPunted(TREMOR_PUNT_VELOCITY);
            }
        }
    }

    /// <summary>
    /// Includes rock and scorpion, which change speed but not gravity.
    /// </summary>
    private bool HasSpeedChangeStillAffecting()
    {
        if(_hittedACarrot || _hittedARock || _hittedATrap || _hittedAScorpion || _hittedASpider || _hittedAEagle || _hittedTremor)
            return true;

        return false;
    }

    /// <summary>
    /// Rock and scorpion are left out because they never touch gravity.
    /// </summary>
    private bool HasGravityChangeStillAffecting()
    {
        if ((_hittedACarrot && _player.CarrotDisableGravity) || _hittedATrap || _hittedASpider || _hittedAEagle || _hittedTremor)
            return true;

        return false;
    }

    

    /// <summary>
    /// Picks one speed by priority: holds (trap, spider, eagle, tremor) stop the bunny, then
    /// carrot, rock, scorpion, else the saved speed. With carrot and rock both active, the carrot
    /// modifier applies until the carrot ends, then the rock one.
    /// </summary>
    private void ChangeSpeed()
    {
        
        if (_hittedATrap || _hittedASpider || _hittedAEagle || _hittedTremor)
            _player.ChangeSpeed(0, false);
        else if (_hittedACarrot)
            _player.ChangeSpeed(_player.CarrotSpeedModification, true);
        else if (_hittedARock)
            _player.ChangeSpeed(_player.RocheSpeedModification, false);
        else if (_hittedAScorpion)
            _player.ChangeSpeed(_player.ScorpionSpeedModification, false);
        else
            _player.RestoreSpeed(_originalSpeed);
    }

    private void ChangeGravity()
    {
        // Gravity stays zeroed while any hold or a gravity-cancelling carrot is active.
        if((_hittedACarrot && _player.CarrotDisableGravity) || _hittedATrap || _hittedASpider || _hittedAEagle || _hittedTremor)
        {
            _player.DisableGravity(0);
        }
        else
        {
            _player.EnableGravity(_originalGravity);
        }
    }

    /// <summary>
    /// A punt frees the bunny from a trap or spider, but is ignored while an eagle carries it or a
    /// tremor holds it.
    /// </summary>
    private void GotPunted(Vector3 velocity)
    {
        if (_hittedATrap)
            ReturnToNormalFromTrap();
        if (_hittedASpider)
            ReturnToNormalFromSpider();
        if (_hittedAEagle)
            return;
        if (_hittedTremor)
            return;

        _player.Velocity(velocity);
    }
}
