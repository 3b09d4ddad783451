/*
 * Drives the player's climb up a three-lane rotating tower. It accelerates the root upward,
 * handles lane changes by rotating the root with iTween, and runs falls, bounces, jumps, slides,
 * holds, warps and death through a guarded state machine in setState. The current state is
 * mirrored in playercharacter's animation state. Update dispatches on gamemanager.m_gameseq: it
 * creates the character during init, runs checkMoveUp, checkFall and checkJump in that order while
 * playing, and runs only the fall logic during result and retry sequences. Collision callbacks
 * record map contacts in a bitmask that the movement checks read. Static members expose the single
 * live instance to other managers, so they are valid only after Start has run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class playerroot : MonoBehaviour
{
    /// <summary>
    /// Speeds are in units per second and accelerations in units per second squared. A climb
    /// restarts at UPSPEEDSTART and gains UPSPEEDADD each second until it reaches UPSPEEDMAX, so
    /// going from 0.01 to 25 at 3/s takes about 8.3 seconds.
    /// </summary>
    const float UPSPEEDSTART = 0.01f;
    public float UPSPEEDADD = 3.0f;
    public const float UPSPEEDMAX = 25.0f;
    /// <summary>
    /// A fall gains FALLSPEEDADD each second. During fallstop, FALLSTOPADD pulls a negative speed
    /// back toward zero.
    /// </summary>
    const float FALLSPEEDADD = -6.0f;
    const float FALLSPEEDMAX = -120.0f;
	const float FALLSTOPADD = 10.0f;
    /// <summary>
    /// setBound uses BOUNDDISTMAX as the fall distance when the player hits a block above.
    /// checkHold uses BRAKEADD as the deceleration while holding.
    /// </summary>
    const float BOUNDDISTMAX = 4.0f;
    const float BRAKEADD = -10.0f;
	
	const float NEXTBLOCK_YOFS = 3.0f;
	const float PREVBLOCK_YOFS = -18.0f;
	
	const float CAMERAROT = -22.0f;
	const float CAMERAZ = 3.0f;
	const float CAMERAY = -4.0f;
	
	/// <summary>
	/// These are the capsule heights for normal running and for sliding.
	/// </summary>
	const float PLAYER_COLLISION_H = 2.0f;
	const float PLAYER_COLLISION_H_SLIDING = 0.5f;
	
	/// <summary>
	/// These are the warp climb speeds. _warpBrakeSpeed is the per-second deceleration that
	/// warpBrake applies after a warp.
	/// </summary>
	float UPSPEEDWARP0;
	float UPSPEEDWARP1;
	float _warpBrakeSpeed;
	public  float warpheight = 2.0f;
	/// <summary>
	/// 0 means no warp origin has been captured yet. checkMoveUp stores the character's local z
	/// here when a warp starts, and warpBrake resets it to 0 once z is restored.
	/// </summary>
	float warporigin_z;

	/// <summary>
	/// ROTRANGE is the degrees of Y rotation per lane. _pos is the current lane (0 to 2, starting
	/// at 1), and _prevpos is the lane before a move in progress. The two differ only while a
	/// lane-change tween is running.
	/// </summary>
	float 	ROTRANGE;
	bool 	_bMoving;
	static int 	_pos;
	int		_prevpos;
	/// <summary>
	/// When false, checkMoveUp neither accelerates nor moves the root. setState clears it on every
	/// accepted change and sets it again only for moveup, sliding, fly and some lateral moves.
	/// </summary>
	bool	_bEnableUp;
	
	Vector3 _moveVector;
	
	/// <summary>
	/// This is a bitmask indexed by playerhit values and read and written only through hitFlag.
	/// </summary>
	int _hitflag;
	/// <summary>
	/// _body is the single live instance, which the static accessors use. It is set in Start and
	/// nulled in OnDestroy.
	/// </summary>
	static playerroot _body;
	
	static float _rotate_r;
	
	static Transform _playerobjtrans;
	static Transform _chartrans;

    /// <summary>
    /// This is the Y position at which a fall ends, and -1 when no fall is pending.
    /// </summary>
    float _fallend;

	enum infotext{
		maphitup,
		maphitdown,
		maphitleft,
		maphitright,
		speed,
	}
	
	playerstate m_playerstate;

    bool _needAccelCamera;

    static GameObject[] _effectObj;

    static Transform _playereffectroot;
    Transform _mapeffectroot;
    Transform _enveffectroot;
    Transform _enemyeffectroot;
	public   Transform _helpereffectroot;
    Transform _effectHookTrs;
    enveffectid _currentenveffect;
	
	GameObject _accelEffect;
	
	float _scoreratio;
	CapsuleCollider _PlayerCollider;
	
	/// <summary>
	/// Set by setState when a change actually takes effect, and reset to max at the end of each
	/// Update. onJump and onSliding accept input only while it is max, so they fire only if no
	/// other state change has happened since the last frame.
	/// </summary>
	playerstate _lastchange;
	
	static bool _isClear;
	
    // Use this for initialization
    void Start ()
    {
        _bMoving = false;
        _bEnableUp = true;
        _pos = _prevpos = 1;
        _moveVector  = new Vector3(0.0f,UPSPEEDMAX,0.0f);
        _body = this;
        _hitflag = 0;
        // Finds the character object and the effect roots by name. Those objects must exist in the
        // scene when Start runs, because the transforms are used without null checks. _rotate_r is
        // the horizontal radius between the rotating root and the character.
        _playerobjtrans = GameObject.Find("character").transform;
		_rotate_r = Vector3.Distance(this.transform.position,_playerobjtrans.position);
		ROTRANGE = 15.0f;
        _fallend = -1.0f;
        _needAccelCamera = true;

        UPSPEEDWARP0 = 50.0f;
        UPSPEEDWARP1 = 75.0f;

		_warpBrakeSpeed = 0.0f;

        _playereffectroot = GameObject.Find("playereffect").transform;
        _mapeffectroot = _playerobjtrans.FindChild("mapeffect");
        _enveffectroot = _playerobjtrans.FindChild("enveffect");
        _enemyeffectroot = _playerobjtrans.FindChild("enemyeffect");
        _helpereffectroot = GameObject.Find("helpereffect").transform;
		
		_accelEffect = _playereffectroot.GetChild(0).gameObject;
		

		
		_PlayerCollider = GameObject.Find("playercollision").GetComponent<CapsuleCollider>();
		
		_isClear =false;

    }
	
    // Update is called once per frame
    void Update ()
    {
        float dt = Time.deltaTime;
        // Setting timeScale to 0 pauses all player logic, and gameclear stops it permanently
        // through _isClear.
        if(Time.timeScale > 0.0f && _isClear == false)
        {
            switch (gamemanager.m_gameseq)
            {
                case gameseq.init:
                    // Character creation is retried every frame until playercharacter.create
                    // returns an object. Only then is the effect hook cached and the player init
                    // flag cleared, so other systems waiting on that flag proceed only once the
                    // character exists.
                    if (scenemanager.checkInitFlags(1 << (int)gameinit.player))
                    {
                        if (_chartrans == null)
                        {
                            createCharacter();
                            if (_chartrans != null)
                            {
                                // This takes a fixed child path into the character hierarchy. The
                                // helper effect root follows this hook every play frame.
                                _effectHookTrs = _chartrans.GetChild(0).GetChild(0).GetChild(2);
                                scenemanager.unsetInitFlag((int)gameinit.player);
                            }
                        }
                        
                    }

                break;
                case gameseq.startdemo:
                break;

                case gameseq.play:
                    // The state is re-read from the animation each frame, so animation-driven
                    // changes take effect before the movement checks run. Order matters:
                    // checkMoveUp may start a fall or death that checkFall then processes in the
                    // same frame.
                    m_playerstate = playercharacter.getAnimState();
                    checkMoveUp(dt);
                    checkFall(dt);
                    checkJump(dt);

                    if (gamemanager.checkConditionFlag(conditionflag.clearaction) == false)
                        map.setBlock((int)((transform.position.y - 7.5f) / 15.0f));
                    
					_body._helpereffectroot.position = _effectHookTrs.position;

                break;

                case gameseq.resultstart:
                case gameseq.resultwait:
                case gameseq.retrystart:
                case gameseq.retrywait:
                    m_playerstate = playercharacter.getAnimState();
                    checkFall(dt);
                    map.setBlock((int)((transform.position.y - 7.5f) / 15.0f));

                break;

                case gameseq.resultend:
                case gameseq.resultendfall:
                case gameseq.retryend:
                case gameseq.retryendfall:
                    m_playerstate = playercharacter.getAnimState();
                    checkFall(dt);
                break;

            }

            // Clearing _lastchange here starts a fresh frame in which one jump or slide input may
            // be accepted.
            _lastchange = playerstate.max;



        }
    }
	
	void OnDestroy()
	{
		_body = null;
        _effectObj = null;
	}

	
	void rotatePos(int pos,bool reverse = false)
	{
		// Each lane maps to a Y angle. Lane 0 gives +15°, lane 1 gives 0° and lane 2 gives -15°.
		// The rotation speed of 75°/s makes one lane change take 0.2 s.
		float target_y = (pos-1) * ROTRANGE * -1.0f;
        // iTween calls the named method on this object when the rotation finishes. A forward move
        // ends in onMoveEnd, which checks for slip hazards. A reversal from setFall ends in
        // onMoveEndReverse, which only unlocks movement.
        string method = reverse ? "onMoveEndReverse" : "onMoveEnd";
		iTween.RotateTo(gameObject,
			iTween.Hash(
                "y", target_y,
                "easetype", iTween.EaseType.linear,
                "speed", (ROTRANGE * 5.0f),
                "oncomplete", method));
				
		soundmanager.sePlay((int)gameseid.landing);
	}

	
	/// <summary>
	/// A negative angle moves toward lane 0 and a positive one toward lane 2. Input is ignored
	/// while a move is in progress or at the edge lane. The truncated angle is cast directly to a
	/// playerstate, so the value passed must equal the number of the intended movement state. If
	/// setState rejects that state, the move lock is released and the lane is unchanged.
	/// </summary>
	public void onDirButton(float angle)
	{
		if(_bMoving == false)
		{
			if(angle < 0.0f)
			{
				if(_pos > 0)
				{

					_bMoving = true;
				}
			}
			else if(angle > 0.0f)
			{
				if(_pos < 2)
				{

					_bMoving = true;
				}
			}
			
			if(_bMoving == true)
			{
                if (setState((playerstate)(int)angle))
                {
                    angle = angle < 0.0f ? -1.0f : 1.0f;
                    _prevpos = _pos;
                    _pos += (int)angle;

                    rotatePos(_pos);
                }
                else
                {
                    _bMoving = false;
                }
			}

				
		}
	
	}
	
	/// <summary>
	/// When the lateral move finishes on a slip hazard, an active barrier or an automatic barrier
	/// absorbs it, and otherwise the player dies. On death _bMoving stays true, so lane input
	/// remains locked until setContinue clears it.
	/// </summary>
	public void onMoveEnd()
	{
		bool bcontinue = false;
		if(hitFlag(playerhit.slip,hitoperation.check))
		{
			if(gamemanager.checkConditionFlag(conditionflag.barrier))
			{
				gamemanager.setConditionFlag(conditionflag.slipcancel);
				itemmanager.barrierDamage();

				hitFlag(playerhit.slip,hitoperation.clear);
			    soundmanager.sePlay((int)gameseid.barrierdamage);
				bcontinue = true;
			
			}
			else if(itemmanager.autoBarrier())
			{
				gamemanager.setConditionFlag(conditionflag.slipcancel);
				itemmanager.barrierDamage();

				hitFlag(playerhit.slip,hitoperation.clear);
			    soundmanager.sePlay((int)gameseid.barrierdamage);
				bcontinue = true;
				
			}
			else
			{
				setDead();
			}
		}
		else
		{
			bcontinue = true;
		}
		
		if(bcontinue == true)
		{
			setState(playerstate.moveup);
			_bMoving = false;
		}
		
		
		// _prevpos is synced in every branch, which marks the lane change as complete for setFall
		// and checkFall.
		_prevpos = _pos;
	
	}
	
	public void onMoveEndReverse()
	{
		_bMoving = false;
		_prevpos = _pos;
	
	}
	
	public void onJump()
	{
		// setState accepts a jump only from moveup.
		if(_lastchange == playerstate.max && setState(playerstate.jump))
		{
			playercamera.setCameraAction(cameraaction.jump);
            soundmanager.sePlay((int)gameseid.jump);
		}
	
	}
	
	/// <summary>
	/// Does nothing after death. The accel camera is skipped once the stage is cleared, but the
	/// landing sound and the return to moveup still happen.
	/// </summary>
	public void onJumpEnd()
	{
        if (gamemanager.checkConditionFlag(conditionflag.dead) == false)
        {
            if(gamemanager.checkConditionFlag(conditionflag.clear) == false)
            {
                playercamera.setCameraAction(cameraaction.accel);
            }
            soundmanager.sePlay((int)gameseid.landing);
            setState(playerstate.moveup);
        }
	}
	
	/// <summary>
	/// A jump clears _bEnableUp, so checkMoveUp stops moving the root. This method keeps the climb
	/// going at the current speed, without acceleration, for the length of the jump.
	/// </summary>
	public void checkJump(float dt)
	{
		if(getState() == playerstate.jump)
		{
			transform.position += _moveVector * dt;
		}
	
	}

	public void onSliding()
	{
		if(_lastchange == playerstate.max && setState(playerstate.sliding))
			{
				playercamera.setCameraAction(cameraaction.sliding);
				soundmanager.sePlay((int)gameseid.sliding);
				// The shorter capsule is used during the slide. onSlidingEnd restores it when the
				// player is not dead, and setContinue after a death.
				_PlayerCollider.height = PLAYER_COLLISION_H_SLIDING;
			}
	}
	
	public void onSlidingEnd()
	{
		// Full collider height is restored only when alive. After a death the capsule stays short
		// until setContinue resets it.
		if (gamemanager.checkConditionFlag(conditionflag.dead) == false)
        {
            if(gamemanager.checkConditionFlag(conditionflag.clear) == false)
            {
                playercamera.setCameraAction(cameraaction.accel);
            }
			setState(playerstate.moveup);
			_PlayerCollider.height = PLAYER_COLLISION_H;
		}
	
	}

    /// <summary>
    /// Unlike onSlidingEnd, this skips the dead and clear checks and the camera and collider
    /// changes, and only requests moveup.
    /// </summary>
    public void onClearSlidingEnd()
    {
      setState(playerstate.moveup);
    }

	
	/// <summary>
	/// Toggles between moveup and hold. Any other state ignores the input.
	/// </summary>
	public void 			onHold()
	{
		playerstate stat = getState();
		
		switch(stat)
		{
			case playerstate.moveup:
				setHold(true);
				break;
			
			case playerstate.hold:
				setHold(false);
				break;
		}	
	
	
	}
	
	public void 			setHold(bool sw)
	{
		playerstate stat = getState();
		if(sw == true &&  stat == playerstate.moveup)
		{
			setState(playerstate.hold);
		}
		else if(sw == false  && stat == playerstate.hold)
		{
			setState(playerstate.moveup);
		}
	
	}
	
	/// <summary>
	/// While holding, speed falls by 10/s and is clamped at zero. For example, 25 reaches 0 after
	/// 2.5 s, after which the root stays put.
	/// </summary>
	public void				checkHold(float dt)
	{
		if(getState() == playerstate.hold)
		{
			_moveVector.y += (dt * BRAKEADD);
			if(_moveVector.y < 0.0f)
			{
				_moveVector.y = 0.0f;	
			}
		
			transform.position += _moveVector * dt;
		}
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Map blocks whose position is more than 1 unit above the root count as above, and others
        // count as below. Only the first contact from above sets the up flag, and it triggers a
        // bounce only when climbing normally.
        if (collision.collider.CompareTag("map"))
        {
            if (collision.transform.position.y > (this.transform.position.y + 1.0f))
            {
                if (hitFlag(playerhit.up, hitoperation.check) == false)
                {
                    if (getState() == playerstate.moveup)
                    {
                        setBound();
                    }
                    hitFlag(playerhit.up, hitoperation.set);
                }
            }
            else if (collision.transform.position.y < (this.transform.position.y + 1.0f))
            {
                hitFlag(playerhit.down, hitoperation.set);
            }

        }
    }

	void 		OnCollisionExit(Collision collision)
	{
		// Exit uses the root's Y without the 1-unit offset to decide which flag to clear.
		if(collision.collider.CompareTag("map"))
		{
			if(collision.transform.position.y > (this.transform.position.y))
			{
				if(hitFlag(playerhit.up,hitoperation.clear) == false)
				{
					hitFlag(playerhit.up,hitoperation.clear);
				}
			}
			else if(collision.transform.position.y < (this.transform.position.y))
			{
				hitFlag(playerhit.down,hitoperation.clear);
			}
		}	
	
	
	}


    /// <summary>
    /// The outer switch decides whether the change from the current state is allowed. moveup, stop
    /// and jump-from-moveup are among the accepted cases, while falls and deaths are accepted only
    /// from active states. The state is committed only if playercharacter reports the requested
    /// animation afterward. A true return therefore means the change was allowed, not that
    /// m_playerstate changed. Requesting the current state returns false with no side effects.
    /// </summary>
    public bool setState(playerstate state)
    {
        bool bret = false;
        // Rejected lateral, jump, sliding and fly requests restore this saved value of _bEnableUp.
        bool beu = _bEnableUp;
        playerstate from = getState();
        if (from != state)
        {
            bret = true;
            _bEnableUp = false;
            switch (state)
            {
                case playerstate.moveup:
                    _bEnableUp = true;
                    break;

                case playerstate.moveleft:
                case playerstate.moveright:

                    switch (from)
                    {
                        case playerstate.hold:
                        case playerstate.fall:
                        case playerstate.fallstop:
                        case playerstate.jump:
                        case playerstate.dead:
                        case playerstate.sliding:
                            _bEnableUp = beu;
                            bret = false;
                            break;
                        default:
                            _bEnableUp = true;
                            break;
                    }

                    break;

                case playerstate.stop:
                    _bMoving = false;
                    break;

                case playerstate.hold:
                    if (from == playerstate.moveup || from == playerstate.stop)
                    {
                        _bMoving = false;
                    }
                    else
                    {
                        bret = false;
                    }
                    break;

                case playerstate.fall:
                    switch (from)
                    {
                        case playerstate.moveleft:
                        case playerstate.moveup:
                        case playerstate.moveright:
                        case playerstate.stop:
                        case playerstate.hold:
                        case playerstate.jump:
                        case playerstate.sliding:
                            bret = true;
                            _bEnableUp = false;
                            break;
                        default:
                            bret = false;
                            break;
                    }
                    break;
                case playerstate.dead:
                    switch (from)
                    {
                        case playerstate.moveleft:
                        case playerstate.moveup:
                        case playerstate.moveright:
                        case playerstate.stop:
                        case playerstate.hold:
                        case playerstate.jump:
                        case playerstate.sliding:
                            break;
                        default:
                            bret = false;
                            break;
                    }

                    break;
                case playerstate.jump:
                    if (from != playerstate.moveup)
                    {
                        _bEnableUp = beu;
                        bret = false;
                    }
                    break;
                case playerstate.sliding:
                    _bEnableUp = true;
                    if (from != playerstate.moveup)
                    {
                        _bEnableUp = beu;
                        bret = false;
                    }
                    break;

                case playerstate.fly:
                    switch(from)
                    {
                        case playerstate.moveup:
                        case playerstate.jump:
                        case playerstate.sliding:
                        _bEnableUp = true;
                        break;
                        default:
                        _bEnableUp = beu;
                        bret = false;
                        break;
                    }
                    break;
            }

            if(bret)
            {
                playercharacter.setAnimState(state);
                if(playercharacter.getAnimState() == state)
                {
                    m_playerstate = state;
                    _lastchange = state;
                }
                
            }
            

        }

        return bret;

    }
	
	public		playerstate 	getState()
	{
        return m_playerstate;
	}

    /// <summary>
    /// Bypasses the transition rules. It stops any running tween and tells the character to play
    /// the animation for the state directly.
    /// </summary>
    public void setStateForce(playerstate state)
    {
        m_playerstate = state;
        iTween.Stop(gameObject);
        _lastchange = state;
        _chartrans.SendMessage("playAnim", state);
        
    }
	
	private void			checkMoveUp(float dt)
	{
        playerstate stat = getState();
        // A stopped player resumes climbing as soon as nothing is touching from above.
        if (stat == playerstate.stop && hitFlag(playerhit.up, hitoperation.check) == false)
        {
            setState(playerstate.moveup);
        }

		if(_bEnableUp == true)
		{
            if (getState() == playerstate.moveup || getState() == playerstate.sliding)
            {
                // A slip hazard is handled here as in onMoveEnd. An active or automatic barrier
                // absorbs it, and otherwise the player dies.
                if (hitFlag(playerhit.slip, hitoperation.check))
                {
                    if (gamemanager.checkConditionFlag(conditionflag.barrier))
                    {
                        gamemanager.setConditionFlag(conditionflag.slipcancel);
                        itemmanager.barrierDamage();
                        hitFlag(playerhit.slip, hitoperation.clear);
                        soundmanager.sePlay((int)gameseid.barrierdamage);
                    }
                    else if (itemmanager.autoBarrier())
                    {
                        gamemanager.setConditionFlag(conditionflag.slipcancel);
                        itemmanager.barrierDamage();
                        hitFlag(playerhit.slip, hitoperation.clear);
                        soundmanager.sePlay((int)gameseid.barrierdamage);
                    }
                    else
                    {
                        setDead();

                    }
                }
            }
			
			// The accel camera fires once per restart, because setting _needAccelCamera again
			// happens only in checkFall. Speed grows by UPSPEEDADD * dt and is clamped at
			// UPSPEEDMAX. A higher warp speed is left untouched by this branch.
			if(_moveVector.y < UPSPEEDMAX)
			{
                if (_needAccelCamera)
                {
                    playercamera.setCameraAction(cameraaction.accel);
                    _needAccelCamera = false;
                }
				_moveVector.y += (UPSPEEDADD * dt);
				if(_moveVector.y > UPSPEEDMAX)
				{
					_moveVector.y = UPSPEEDMAX;	
				}
			
			}
			
			// While the third helper's warp runs, the character's local z steps 0.1 per frame
			// toward origin minus warpheight. For example, from z = 0.5 it moves to -1.5 over 20
			// frames. warpBrake steps it back afterward.
			if(gamemanager.checkConditionFlag(conditionflag.usehelper3) == true)
			{
			    if(itemmanager.isWarping() == true)
			    {
			        Vector3 posp = _playerobjtrans.localPosition;
			        if(warporigin_z == 0.0f)
			        {
			            warporigin_z = posp.z;
					}
			        posp.z -= 0.1f;
			        if(posp.z <= (warporigin_z - warpheight))
			        {
			            posp.z = (warporigin_z - warpheight);
					}
			        _playerobjtrans.localPosition = posp;
				}
			}

            
            transform.position += _moveVector * dt;
            

			
			
		}
	
	}
	
	/// <summary>
	/// For set and clear this returns true. For check it returns whether the bit is set.
	/// </summary>
	public bool 		hitFlag(playerhit hit,hitoperation ope)
	{
		bool bret = true;	
		
		int flag = 1<<(int)hit;
		switch(ope)
		{
			case hitoperation.set:
				_hitflag |= flag;
				break;
			case hitoperation.clear:
				_hitflag &= ~flag;
				break;
			case hitoperation.check:
				bret = ((_hitflag & flag) == 0)? false:true;
				break;
		}
		
		// For up, down, left and right hits, set and clear also write "on" or "off" into the child
		// of the canvas's playertext object with the same index, if that object exists.
		if(ope != hitoperation.check && (int)hit >= 0 && (int)hit <= (int)playerhit.right)
		{
			Transform obj = gamemanager.m_canvas.transform.FindChild("playertext");
			if(obj != null)
			{
				obj.GetChild((int)hit).GetComponent<UnityEngine.UI.Text>().text=(ope == hitoperation.set)? "on":"off";
			}
		
		}
		
		return bret; 
	}

    public void setUpSpeed(float v)
    {
        _moveVector.y = v;
    }

    /// <summary>
    /// For h_03 this starts at 75 and brakes at (75 - 25) * 0.5 = 25 per second, so warpBrake
    /// returns the speed to 25 after 2 seconds. Every call pauses rotation and tells the accel
    /// effect the speed ratio, which is 3.0 for h_03.
    /// </summary>
    public void setWarp(itemtype helperno)
    {
        if(helperno == itemtype.h_03)
        {
            gamemanager.m_playerroot.setUpSpeed(UPSPEEDWARP1);
            _warpBrakeSpeed = (UPSPEEDWARP1 - UPSPEEDMAX) *0.5f;
		}

        gamemanager.setConditionFlag(conditionflag.pauserotate);
		
		ExecuteEvents.Execute<IEffectMessage>(_accelEffect, null, (x, y) => x.effspeed(_moveVector.y / UPSPEEDMAX));
		
    }

    /// <summary>
    /// Called per frame after a warp. It returns true once the speed has been clamped back to
    /// UPSPEEDMAX and the brake has been zeroed, and it also walks the character's z back toward
    /// the stored origin by 0.1 per call.
    /// </summary>
    public bool warpBrake(float dt)
    {
        bool bret = false;
        _moveVector.y -= _warpBrakeSpeed * dt;
        if (_moveVector.y <= UPSPEEDMAX)
        {
            _moveVector.y = UPSPEEDMAX;
            _warpBrakeSpeed = 0.0f;
            bret = true;
            
        }
		
		ExecuteEvents.Execute<IEffectMessage>(_accelEffect, null, (x, y) => x.effspeed(_moveVector.y / UPSPEEDMAX));

        if (warporigin_z != 0)
        {
            if (_playerobjtrans.localPosition.z < warporigin_z)
            {
                Vector3 posp = _playerobjtrans.localPosition;
                posp.z += 0.1f;
                if (posp.z >= warporigin_z)
                {
                    posp.z = warporigin_z;
                    warporigin_z = 0.0f;
                }
                _playerobjtrans.localPosition = posp;
            }

        }


        return bret;
    }

    /// <summary>
    /// Bounce off a block above by falling 4 units. The downward start speed scales with the
    /// current speed: at 25 the ratio is 1, giving -2. This replaces the zero vector that setFall
    /// sets.
    /// </summary>
    public bool setBound()
	{
		float speedRatio = _moveVector.y / UPSPEEDMAX;
        bool bret = setFall(BOUNDDISTMAX);
        if (bret)
        {
            _moveVector = new Vector3(0.0f, -2 * speedRatio, 0.0f);
            playercamera.setCameraAction(cameraaction.fall);
        }
        return bret;
	}

    public bool setFall(float falldist)
    {
        bool bret = setState(playerstate.fall);
        if (bret)
        {
            // If a lane change is mid-tween, the lanes are swapped back and the root rotates back
            // to the original lane. The reverse callback then only unlocks movement.
            if(_pos != _prevpos)
            {
                int tmp = _pos;
                _pos = _prevpos;
                _prevpos = tmp;
                iTween.Stop(gameObject);
                rotatePos(_pos,true);
            }
            _fallend = transform.position.y - falldist;
            _moveVector = new Vector3(0.0f, 0.0f, 0.0f);
			playercamera.setCameraAction(cameraaction.fall, 0.2f);
        }
        return bret;
    }

    public void checkFall(float dt)
    {
        if (getState() == playerstate.fall)
        {
            // The fall ends when the root drops below _fallend, or when it lands on a block below
            // while no lane change is pending.
            if (_fallend > transform.position.y || (hitFlag(playerhit.down,hitoperation.check) &&  (_pos == _prevpos)))
            {
                setState(playerstate.fallstop);
                if(hitFlag(playerhit.down, hitoperation.check))
                    _moveVector = new Vector3(0.0f, 0.0f, 0.0f);
                playercamera.setCameraAction(cameraaction.start);
                _fallend = -1.0f;


            }
            else
            {
                
                // Downward speed grows by 6/s and stops growing once it passes -120.
                if (_moveVector.y > FALLSPEEDMAX)
                {
                    _moveVector.y += (FALLSPEEDADD * dt);
                }
                
                transform.position += _moveVector * dt;
            }

        }
        else if (getState() == playerstate.fallstop)
        {
            
            // In fallstop the remaining downward speed decays at 10/s to zero. For example, -12
            // stops after 1.2 s.
            if (_moveVector.y == 0.0f || hitFlag(playerhit.down, hitoperation.check))
            {
                // Leaving fallstop waits until the camera action reads none, so the climb does not
                // restart while the camera is still moving.
                if (playercamera.getCameraAction() == cameraaction.none)
                {

                    // Climbing restarts through stop at 0.01 speed. checkMoveUp then switches to
                    // moveup and re-arms the accel camera once nothing is overhead.
                    setState(playerstate.stop);

                    _moveVector = new Vector3(0.0f, UPSPEEDSTART, 0.0f);
                    _needAccelCamera = true;
                }
            }
            else
            {
                _moveVector.y += (FALLSTOPADD * dt);
                if (_moveVector.y >= 0.0f)
                {
                    _moveVector = new Vector3(0.0f, 0.0f, 0.0f);
                }
                
                transform.position += _moveVector * dt;
            }


        }
        else if(getState() == playerstate.dead)
        {
            // In the dead state the root keeps moving with the stored vector, such as the -50 set
            // by setResult.
            transform.position += _moveVector * dt;
        }

    }
	
	public void setDead()
	{
		// Every death-side effect runs only when the dead transition is accepted, so repeated
		// calls after death do nothing. The collider is disabled and stays off until setContinue.
		if(setState(playerstate.dead))
		{
			_moveVector.y = 0.0f;
            _needAccelCamera = false;
            _PlayerCollider.enabled = false;
            playercamera.setCameraAction(cameraaction.dead);
			iTween.Stop(gameObject);
			_chartrans.SendMessage("deadAction");
			playerEffect(playereffectid.accel,false);
			playerEffect(playereffectid.foot,false);
			inflationRunEffect(false);
			soundmanager.bgmStop();
			soundmanager.voicePlay((voiceid)(scenemanager.readrecord().m_gamesetting.characterid + 1));
            gamemanager.setConditionFlag(conditionflag.dead);
			
			
        
            // stop helper
            for(int i = 0;i < itemmanager.helper_max;i++)
            {
                // Condition flag bit i is treated as the active flag of helper h_00 + i for each
                // of the helper_max helpers.
                if(gamemanager.checkConditionFlag((conditionflag)(1 << i)) == true)
                {
                    itemmanager.stopHelper(itemtype.h_00 + i);
                }
            }
			
			// stop slip effect
			operateHitFlag(playerhit.slip,hitoperation.clear);
			
			gamemanager.gameVoice(gamevoiceid.dead);
			gamemanager.backWelreno();
        }
	
	
	}

    /// <summary>
    /// Scales the climb speed only while it is above minspeed. For example, 20 with a ratio of 0.5
    /// becomes 10, while a speed already at or below minspeed is left as is.
    /// </summary>
    public void setBrake(float brakeratio,float minspeed = 0.0f)
    {
        if (_moveVector.y > minspeed)
        {
            _moveVector.y *= brakeratio;
        }
    }
	
	public void inflationRunEffect(bool sw)
	{
        envEffectPlay2(enveffectid.inf, sw);
	}

	/// <summary>
	/// The effect ID is the child index under the player effect root. Turning an effect off sends a
	/// stop message but leaves the object active.
	/// </summary>
	public void playerEffect(playereffectid effid,bool sw)
	{
		int eff = (int)effid;

		GameObject obj = _playereffectroot.GetChild(eff).gameObject;
		


		if(sw == true)
		{
			if(obj.activeSelf == false)
			{
				obj.SetActive(true);
			}
			
			ExecuteEvents.Execute<IEffectMessage>(obj, null, (x, y) => x.effplay());
		
		}
		else
		{
			ExecuteEvents.Execute<IEffectMessage>(obj, null, (x, y) => x.effstop());
			
		}
		
	}


    public void mapEffectPlay(mapeffectid effid)
    {
        int eff =(int)effid -1;    // 0:noneを飛ばす
        GameObject obj = _mapeffectroot.GetChild(eff).gameObject;
		
		if(obj.activeSelf == false)
		{
			obj.SetActive(true);
		}
		
	ExecuteEvents.Execute<IEffectMessage>(obj, null, (x, y) => x.effplay());
    }

    /// <summary>
    /// Child indices are ID - 1, so none is never played. The previous environment effect gets a
    /// stop message before the new one is activated and played, and the new one becomes current.
    /// </summary>
    public void envEffectPlay(enveffectid effid)
    {
        int eff;
        GameObject obj;
        if (_currentenveffect != enveffectid.none)
        {
            eff = (int)_currentenveffect - 1;
            obj = _enveffectroot.GetChild(eff).gameObject;
			
			ExecuteEvents.Execute<IEffectMessage>(obj, null, (x, y) => x.effstop());
        }

        eff = (int)effid - 1;
        obj = _enveffectroot.GetChild(eff).gameObject;
		obj.SetActive(true);
	
	ExecuteEvents.Execute<IEffectMessage>(obj, null, (x, y) => x.effplay());
	
        _currentenveffect = effid;
    }

    /// <summary>
    /// Shows or hides an environment effect by activation alone, without play or stop messages and
    /// without changing the current effect.
    /// </summary>
    public void envEffectPlay2(enveffectid effid,bool sw)
    {
        int eff = (int)effid - 1;

        GameObject obj = _enveffectroot.GetChild(eff).gameObject;
		
		obj.SetActive(sw);
    }
	
	public void enemyEffectPlay(enemyeffectid effid)
	{
		int eff = (int)effid - 1;
		
		Transform trs = _enemyeffectroot.GetChild(eff);
			
		trs.gameObject.SetActive(true);
		
		ExecuteEvents.Execute<IEffectMessage>(trs.gameObject, null, (x, y) => x.effplay());
	
	}

    public void setGamePos()
    {
        // Moves the character under the rotating root, tilted 270° on X, and attaches the camera
        // to that root.
        _chartrans.SetParent(_playerobjtrans);
        _chartrans.localPosition = Vector3.zero;
        _chartrans.eulerAngles = new Vector3(270.0f, 0.0f, 0.0f);
        playercamera.attach(_playerobjtrans);
    }

    /// <summary>
    /// Moves the character under the demo anchor, resets its rotation and hides it.
    /// </summary>
    public void setDemoPos()
    {
		_chartrans.SetParent(GameObject.Find("demoanchor").transform);
		_chartrans.localPosition = Vector3.zero;
        _chartrans.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        _chartrans.gameObject.SetActive(false);
    }

    public void createCharacter()
    {
        GameObject obj = playercharacter.create();
        if (obj != null)
        {
            _chartrans = obj.transform;
            m_playerstate = playercharacter.getAnimState();
        }
    }

    public void setContinue()
    {
        // Brings the player back after a death. Helper h_02 is started with 3.0, the climb
        // restarts from 0.01 in a forced moveup, the collider is re-enabled at full height, all
        // enemy effects are hidden and lane input is unlocked.
        _chartrans.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        itemmanager.setHelper(itemtype.h_02,3.0f);
        playercamera.setCameraAction(cameraaction.accel);
        _moveVector = new Vector3(0.0f, UPSPEEDSTART, 0.0f);
        gamemanager.unsetConditionFlag(conditionflag.dead);

        setStateForce(playerstate.moveup);
        _bEnableUp = true;
        _PlayerCollider.enabled = true;
        _PlayerCollider.height = PLAYER_COLLISION_H;

        foreach (Transform trs in _enemyeffectroot)
        {
            if(trs.gameObject.activeSelf)
                trs.gameObject.SetActive(false);
        }

        _bMoving = false;

    }

    public void setResult()
    {
        // Sets a fast downward speed, which checkFall applies while the state is fall or dead.
        _moveVector = new Vector3(0.0f, -50.0f, 0.0f);
    }

	/// <summary>
	/// The static accessors below dereference _body, so they work only while a playerroot is alive
	/// after its Start.
	/// </summary>
	public static bool	operateHitFlag(playerhit hit,hitoperation ope)
	{
		return _body.hitFlag(hit,ope);
	}
	
	public static void	setSideHit(Vector3 tpos,hitoperation ope)
	{
		// Side contacts are recorded only when the target lies more than 0.5 units from the
		// character's X. The side is left if the target is to the left of the root and right
		// otherwise.
		if(!((_playerobjtrans.position.x - 0.5f) < tpos.x && (_playerobjtrans.position.x + 0.5f) > tpos.x))
		{
			playerhit hit = ((_body.transform.position.x > tpos.x)? playerhit.left:playerhit.right);
			_body.hitFlag(hit,ope);
		}
	}
	
	public static float 	getPosY()
	{
		return _body.transform.position.y;
	}

    public static int getLine()
    {
        return _pos;
    }

    public static Vector3 getRootPos()
    {
        return _body.transform.position;
    }

    public static float getRotateR()
    {
        return _rotate_r;
    }

    public static bool requestFall(float falldist)
    {
        return _body.setFall(falldist);
    }

    public static Transform getTransform()
    {
        return _body.transform;
    }

    public static void helperEffect(itemtype helperno,bool sw)
	{
		// Helper item types start at h_00, so the offset from it gives the child index under the
		// helper effect root.
		int helpno = helperno - itemtype.h_00;

        Transform cb = _body._helpereffectroot.GetChild(helpno);
        GameObject go = cb.gameObject;
		if(sw == true)
		{
            // A helper effect that is already active gets a fade-out-quit message instead of a
            // restart.
            if(go.activeSelf == true)
            {
			ExecuteEvents.Execute<IEffectMessage>(go, null, (x, y) => x.efffadeoutquit());
           }
           else
            {
				go.SetActive(sw);

			ExecuteEvents.Execute<IEffectMessage>(go, null, (x, y) => x.effplay());
            }
		}
		else
		{
			ExecuteEvents.Execute<IEffectMessage>(go, null, (x, y) => x.effstop());
		}

        // Helper h_03 also toggles the accel and foot effects and switches the camera between warp
        // and accel.
        if (helperno == itemtype.h_03)
        {
            _body.playerEffect(playereffectid.accel, sw);
            _body.playerEffect(playereffectid.foot, sw);
            playercamera.setCameraAction(((sw == true) ? cameraaction.warp : cameraaction.accel));
        }
		
		
		
	}

    public static void helperEffectFadeout(itemtype helperno,float time)
    {
		
        int helpno = helperno - itemtype.h_00;
		
        Transform cb = _body._helpereffectroot.GetChild(helpno);
			
		ExecuteEvents.Execute<IEffectMessage>(cb.gameObject, null, (x, y) => x.efffadeout(time));

    }

    public static Transform getCharacterTransform()
    {
        return _chartrans;
    }


    /// <summary>
    /// Freezes Update permanently through _isClear and destroys the character object. Static calls
    /// that use _chartrans after this will fail.
    /// </summary>
    public static void gameclear()
    {
		_isClear = true;

         Destroy(_chartrans.gameObject);
     

    }
		
}
