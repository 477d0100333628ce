/*
 * Drives a player character from a touch joystick, device tilt or keyboard axes, moving it with
 * Translate and Rotate and keeping the Animator's bool parameters in step.
 * UserPrefs.accelerometerFactor picks the input: 2 for the joystick found in FixedUpdate, 1 for
 * tilt measured against the baseline set in setAccelerometerReference. FixedUpdate calls
 * PlayerMovement only during GAMEPLAY while no attack, surprise or level end blocks it, and
 * PlayerMovement calls playerTranslate and playerTurn. OnCollisionEnter awards coins, lowers
 * health and counts down Constants.totalFoodPerLevel; the end paths enter CAMERAROTATION, where
 * Update spins emptyBody before choosing CRASHED, TIMEOVER or LEVELCOMPLETE. Timers use Invoke
 * with method names as strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class Wheels4Control : MonoBehaviour
{
    int motor = 0, brake = 0;
    float speed = 0;
    /// <summary>
    /// isLevelFinished is set by a Brake hit, GameOver and LevelComplete and cleared only in Start;
    /// once true, FixedUpdate stops calling PlayerMovement and destroys the joystick object, and
    /// LevelComplete refuses to run again.
    /// </summary>
    bool isLevelFinished = false, isJump;

	float steer_max = 20.0f;
	int STEER_Constant = 30;
    int motor_max = 20;
    int brake_max = 80;

    /// <summary>
    /// Looked up by the "Joystick" tag in FixedUpdate while it is null, the mode is 2 and the level
    /// is not finished; Update, playerTranslate and playerTurn read it in mode 2, so a scene using
    /// that mode needs an object with that tag and an EasyMobileJoystick component.
    /// </summary>
    EasyMobileJoystick joyStick = null;
    bool frontTurn = true;
    /// <summary>
    /// Found by the name "EmptyBody" in Start; it is turned there, spun during CAMERAROTATION in
    /// Update, lifted by LevelComplete, and its world position sets the dust effect's rotation.
    /// </summary>
    GameObject emptyBody = null;
    /// <summary>
    /// True only after LevelComplete; when the CAMERAROTATION spin ends, true leads to
    /// LEVELCOMPLETE and false (set by GameOver and the Brake hit) leads to CRASHED, unless
    /// Constants.timedOut is set.
    /// </summary>
    bool isLevelFailOrComplete = false;
    
    /// <summary>
    /// Assigned in the inspector; playerBleed picks index 0, 1 or 2 at random, so it needs at least
    /// three entries.
    /// </summary>
    public Transform[] bloodSplatPos;
    GameObject bloodSplat, bloodCrush;
    /// <summary>
    /// Spin speed for emptyBody in degrees per second during CAMERAROTATION: 40 from Start, lowered
    /// to 30 by the Brake hit, gameEnd and LevelComplete, which makes the 500-degree spin last
    /// about 16.7 seconds instead of 12.5.
    /// </summary>
    int rotationAngle = 40;
    /// <summary>
    /// isAttacked and isSurprised each block movement in FixedUpdate while true; timers started by
    /// Attack, AttackOnPress and surprised clear them again.
    /// </summary>
    bool isAttacked = false, isSurprised = false, isRun = false;
    GameObject attackedAnimal;

		
    private float forceFactor = 0;
    private float distance = 0;

    float refTime = 0;

    bool isRotateCamera = false;
    GameObject escapedDeer;
    int faults =0;

    int successPoints =0;

    int HurdlesCross = 0;

    string parentName = null;

    /// <summary>
    /// Copy of this level's starting target count taken in Start; hits decrement the entry in
    /// Constants.totalFoodPerLevel, not this field.
    /// </summary>
    int currFood = 0;

    /// <summary>
    /// Tilt baseline: Input.acceleration.y at the moment setAccelerometerReference ran, subtracted
    /// from each later reading so the player's holding angle counts as standing still.
    /// </summary>
    float refVal = 0;
    bool isAlreadyReset = false;

    /// <summary>
    /// Set by Jump and cleared when a trigger named Plane001 is entered during GAMEPLAY.
    /// </summary>
    bool jumpState = false;
    float val = 0;
    /// <summary>
    /// Forward tilt relative to refVal, written by PlayerMovement in tilt mode and read by
    /// playerTranslate in the same physics step, so playerTranslate sees whatever PlayerMovement
    /// last stored.
    /// </summary>
    float calculatedSpeed = 0;
    /// <summary>
    /// Marks that the last input was a run; when input falls back, PlayerMovement plays
    /// RunBeforeIdle until a delayed setRunBeforeIdle clears this.
    /// </summary>
    bool isPreviousStateRun = false;
    /// <summary>
    /// Latches that let a side-turn clip start once: a turn sets its own latch, and SetRun, SetWalk
    /// or SetIdle then clear only the opposite one. Example: a right turn at x = 0.3 sets
    /// rightturn; SetRun 0.5 s later clears leftturn, so rightturn stays true and the right-turn
    /// clip cannot restart until a left turn runs and its SetRun clears rightturn.
    /// </summary>
    bool rightturn = false, leftturn = false;
    /// <summary>
    /// getfarnow makes Update pull the camera back; shouldbefar lets the first walk, run or back-up
    /// set it only once per Start, and nothing here sets getfarnow false again.
    /// </summary>
    bool getfarnow = false, shouldbefar = false;
    /// <summary>
    /// Becomes true in setAccelerometerReference; until then tilt mode never moves the player.
    /// </summary>
    bool isaccelerometerrefrenceset = false;
    /// <summary>
    /// Degrees of the end-of-level spin done so far; Update stops rotating once it reaches 500, and
    /// Start resets it.
    /// </summary>
    float rotate = 0;

		/// <summary>
		/// Resets per-level state, lowers the rigidbody's centre of mass, loads the blood prefabs,
		/// turns emptyBody and rebuilds the per-level target table, so each scene start restarts
		/// the countdown.
		/// </summary>
		void Start ()
		{
        CollisionDetect = false;
        frontTurn = true;
        isPreviousStateRun = false;
        jumpState = false;
        attackedAnimal = null;
        isAttacked = false;
        isSurprised = false;
        rotationAngle = 40;
        isRotateCamera = false;
        distance = 0;
        isRun = false;
			motor = 0;
			brake = 0;
		    rotate = 0;

        // Centre of mass two units below the object's origin in local space; a low centre resists
        // tipping over on collisions.
        this.rigidbody.centerOfMass = new Vector3(0, -2, 0);
			isLevelFinished = false;

        bloodSplat = (GameObject)Resources.Load("BloodSplat");
        bloodCrush = (GameObject)Resources.Load("BloodCrush");
        // GameObject.Find returns null if no active object has this name, and the next line would
        // then throw.
        emptyBody = GameObject.Find("EmptyBody");

        // Transform.rotation is a quaternion, so its x, y and z are quaternion components rather
        // than angles; the call turns about 180 degrees around y, with those small component
        // values added as extra degrees.
        emptyBody.transform.Rotate(emptyBody.transform.rotation.x, (emptyBody.transform.rotation.y) + 180, emptyBody.transform.rotation.z);
        // One row (episode 1) of 18 levels; the table is rebuilt here because hits decrement it in
        // place.
        Constants.totalFoodPerLevel = new int[,] {{4,4,5,6,7,8,8,9,10,10,11,11,12,12,13,15,16,17}}; 
        // Indexes with episode and level minus one, so only episode 1 with levels 1 to 18 stay in
        // range; level 3, for example, reads 5, and any other pair throws
        // IndexOutOfRangeException.
        currFood = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
         Constants.CivilianEscape = 0;

        isaccelerometerrefrenceset = false;
        isAlreadyReset = false;

        // In joystick mode the tutorial callout appears two seconds after start; in tilt mode
        // setAccelerometerReference creates it instead.
        if (UserPrefs.accelerometerFactor == 2)
        {
            Invoke("CreateCallOut", 2);
        }
      
        this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
        rightturn = false;
        leftturn = false;

        getfarnow = false;
        shouldbefar = false;
	}

    /// <summary>
    /// Runs every frame in every game state: it removes tutorial callouts, forces the idle pose
    /// outside play, drives the end-of-level spin and moves the camera back, while movement itself
    /// happens in FixedUpdate.
    /// </summary>
    void Update()
    {
        // While joyStick.isJoyStickAlive is true in joystick mode, any object tagged JumpCallOut
        // is destroyed, checked again each frame.
        if (UserPrefs.accelerometerFactor == 2 && joyStick.isJoyStickAlive == true)
        {
            if (UserPrefs.accelerometerFactor == 2)
            {
                GameObject go = GameObject.FindGameObjectWithTag("JumpCallOut");
                if (go != null)
                {
                    Destroy(go);
                }
            }

        }
        else if (UserPrefs.accelerometerFactor == 1 && isaccelerometerrefrenceset)
        {
            // Invoke is called again on every frame while tilt mode is calibrated, so a new
            // delayed call is queued each frame; each one looks for a WhipCallOut object and
            // destroys it if found.
            this.Invoke("destroyWhipCallOut", 4);
        }

        // Outside GAMEPLAY in joystick mode the stick is disabled and every motion bool is cleared
        // so the Animator falls back to idle; back in GAMEPLAY the next branch re-enables the
        // stick.
        if (UserPrefs.accelerometerFactor == 2 
            && SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            joyStick.enableJoyStick = false;
            this.gameObject.GetComponent<Animator>().SetBool("IsIdle", true);
            this.gameObject.GetComponent<Animator>().SetBool("InMotion", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
        }
        else if (UserPrefs.accelerometerFactor == 2)
        {
            joyStick.enableJoyStick = true;
        }

        // TIMEOVER forces the same idle pose in every input mode.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TIMEOVER)
        {
            if (UserPrefs.accelerometerFactor == 2)
            {
                joyStick.enableJoyStick = false;
            }

            this.gameObject.GetComponent<Animator>().SetBool("IsIdle", true);
            this.gameObject.GetComponent<Animator>().SetBool("InMotion", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
        }

        // The state set by gameEnd, LevelComplete and a Brake hit: the background sound is
        // restored, emptyBody spins, and either a tap or the end of the spin chooses the next
        // state.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
        {
            if (UserPrefs.accelerometerFactor == 2)
            {
                joyStick.enableJoyStick = false;
            }
            if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.BGSOUND)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BGSOUND);
            }
            bool isTimeDone = false;
            // rotate grows by rotationAngle per second; at 30 degrees per second the 500-degree
            // limit is reached after about 16.7 seconds, and isTimeDone then ends the sequence.
            if (rotate < 500)
            {
                rotate += (rotationAngle * Time.deltaTime);
                // Vector3.down scaled by the frame's angle, so the spin is around the negative y
                // axis in emptyBody's local space at rotationAngle degrees per second.
                emptyBody.transform.Rotate(new Vector3(Vector3.down.x * Time.deltaTime * rotationAngle, Vector3.down.y * Time.deltaTime * rotationAngle, Vector3.down.z * Time.deltaTime * rotationAngle));
            }
            else
            {
                isTimeDone = true;
            }

            // On a completed level the idle pose is reapplied on each frame of the spin.
            if (isLevelFailOrComplete)
            {
                this.gameObject.GetComponent<Animator>().SetBool("IsIdle", true);
                this.gameObject.GetComponent<Animator>().SetBool("InMotion", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
                this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
            }
            // On touch devices Unity reports a tap as mouse button 0 by default, so a tap skips
            // the rest of the spin.
            if ((Input.GetMouseButtonDown(0) && !isRotateCamera) || isTimeDone)
            {
                
                // Three outcomes: not completed and not timed out leads to CRASHED (only if not
                // already there), a timeout leads to TIMEOVER, and otherwise a completed level
                // leads to LEVELCOMPLETE; because the timeout is tested before completion, a
                // timeout wins over a completed level.
                if (!isLevelFailOrComplete && !Constants.timedOut)
                {
                    if (UserPrefs.accelerometerFactor == 2)
                    {
                        joyStick.enableJoyStick = false;
                    }
                    if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.CRASHED)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND,GameManager.GameState.CRASHED);
                    }
                }
                else if (Constants.timedOut)
                {
                    if (UserPrefs.accelerometerFactor == 2)
                    {
                        joyStick.enableJoyStick = false;
                    }
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.TIMEOVER);
                }
                else 
                {
                   if (UserPrefs.accelerometerFactor == 2)
                   {
                       joyStick.enableJoyStick = false;
                   }
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
                }

            }
        }

        // Camera pull-back started by the first movement: distance and height each grow by 4 units
        // per second until they reach 31 and 11, and the last step can pass those limits by up to
        // one frame's growth. From a distance of 27, for example, the pull-back takes one second.
        if (getfarnow == true)
        {

            if (Constants.cameraDistance < 31)
            {
                Constants.cameraDistance += 4 * Time.deltaTime;
            }
            if (Constants.cameraHeight < 11)
            {
                Constants.cameraHeight += 4 * Time.deltaTime;
            }
        }


    }

    /// <summary>
    /// Physics-step work: finds the joystick, removes it after the level ends and runs
    /// PlayerMovement. Time.deltaTime read during FixedUpdate returns the fixed step, so each
    /// per-second speed in the movement methods is applied per physics step.
    /// </summary>
    void FixedUpdate()
    {
        if (joyStick == null && UserPrefs.accelerometerFactor == 2 
            && !isLevelFinished)
        {
            joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();

        }
        else if (isLevelFinished)
        {
            // After the level ends the joystick object is destroyed, and the tag lookup runs again
            // on each later step.
            Destroy(GameObject.FindGameObjectWithTag("Joystick"));
        }

        // Movement requires GAMEPLAY and no active attack, surprise or finished level; tilt mode
        // also waits for the baseline from setAccelerometerReference, and any accelerometerFactor
        // other than 1 or 2 moves nothing, including on keyboard platforms.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isAttacked && !isSurprised && !isLevelFinished)
        {
            if (UserPrefs.accelerometerFactor == 2)
            {
                    PlayerMovement();
            }
			else if((UserPrefs.accelerometerFactor == 1) && isaccelerometerrefrenceset)
			{
				PlayerMovement();
			}
        }
        // Repeats the joystick disable from Update at physics rate.
        if (UserPrefs.accelerometerFactor == 2
                && SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
         {
             joyStick.enableJoyStick = false;
         }
    }

    /// <summary>
    /// Captures the current forward tilt as neutral, shows the tilt tutorial on the first level of
    /// the first episode and unlocks tilt movement in FixedUpdate; calling it again re-centres on
    /// the new angle.
    /// </summary>
    public void setAccelerometerReference()
    {
        Debug.LogError("setAccelerometerReference");
        refVal = Input.acceleration.y;
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            CreateCallOut();
        }
        isaccelerometerrefrenceset = true;

    }
    void GetInputTouch()
    {
        Debug.LogError("=============for cw ");
    }

    /// <summary>
    /// Landing check: entering the trigger of an object named exactly Plane001 during GAMEPLAY ends
    /// the jump state; every trigger entry is logged first.
    /// </summary>
    void OnTriggerEnter(Collider collisionInfo)
    {
        Debug.LogError("=============for cw " + collisionInfo.gameObject.name);
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && (collisionInfo.gameObject.name == "Plane001"))
        {
            Debug.LogError("Horse trigger with grass ");
            jumpState = false;
        }
    }


    void OnTriggerStay(Collider collisionInfo)
    {
    }

    void OnTriggerExit(Collider collisionInfo)
    {
    }

    /// <summary>
    /// Debounce for food hits: set by the first "eat" collision and cleared by CheckCollision 2.5
    /// seconds later, so several eat contacts inside that window count once.
    /// </summary>
    bool CollisionDetect = false;
    /// <summary>
    /// Reacts to hits only during GAMEPLAY. Conditions are tested in order and the first match
    /// wins; names are compared exactly, so an object whose name gains a suffix such as "(Clone)"
    /// matches none of the name checks.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo)
    {
        if ( SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }

        GameObject hitObject = collisionInfo.gameObject;
        string hitName = hitObject.name;

        if (hitObject.tag == "eat" && !CollisionDetect)
        {
            CollisionDetect = true;
            Invoke("CheckCollision", 2.5f);
            Debug.LogError("Collision Identified");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
            // Counts down the live table entry for this level. The level ends only on the hit that
            // makes it exactly 0; further hits push it below zero without scheduling LevelComplete
            // again. Level 1 starts at 4, so the fourth counted hit schedules it 1.6 seconds
            // later.
            Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]--;
            if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] == 0)
            {
                Invoke("LevelComplete", 1.6f);
            }
        }
        else if (hitName == "Cone" || hitName == "Dustbin" || hitName == "SwitchBox" || hitName == "LightLamp"
            || hitName == "Garbage" || hitName == "NewsPaper" || hitName == "PhoneBooth" || hitName == "SignalLight"
            || hitName == "Barrel" || hitName == "BoundaryGrill" || hitName == "BrickWall")
        {
            // Scenery props give the metal sound and 5 coins per collision entry, with no
            // debounce, so bouncing off the same prop twice pays twice; the HUD is found by the
            // Thumb tag on each hit.
            Debug.LogError("Set Extra Score");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.METALSOUND);
            HudMenuListener hud = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
            hud.SetExtraScore("+5 Coins");
            UserPrefs.totalCoins += 5;
        }
        else if (hitObject.tag == "Brake")
        {
            // A Brake-tagged object ends the run as a failure: idle pose, joystick off,
            // CAMERAROTATION with the fail sound, and isLevelFinished to stop further movement.
            Animator animator = this.gameObject.GetComponent<Animator>();
            animator.SetBool("IsIdle", true);
            animator.SetBool("InMotion", false);
            animator.SetBool("IsRun", false);
            animator.SetBool("IsAttack", false);
            animator.SetBool("IsDeath", false);
            animator.SetBool("IsWalkBack", false);
            animator.SetBool("IsHit", false);
            animator.SetBool("IsWalk", false);
            animator.SetBool("IsWalkRight", false);
            animator.SetBool("IsWalkLeft", false);
            animator.SetBool("IsRightTurn", false);
            animator.SetBool("IsLeftTurn", false);
            if (UserPrefs.accelerometerFactor == 2)
            {
                joyStick.enableJoyStick = false;
            }
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CAMERAROTATION);
            // false makes the spin in Update end in CRASHED rather than LEVELCOMPLETE.
            isLevelFailOrComplete = false;
            isLevelFinished = true;
            rotationAngle = 30;
        }
        else if (hitName == "Hydrint")
        {
            // An object named Hydrint plays the water sound and pays 5 coins per hit, with no
            // debounce.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSOUND);
            HudMenuListener hud = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
            hud.SetExtraScore("+5 Coins");
            UserPrefs.totalCoins += 5;
        }
        else if (hitName == "Tree01" || hitName == "Tree02" || hitName == "Tree" || hitName == "Tree03" || hitName == "WoodenFence")
        {
            // playSound has a case only for "Tree"; Tree01, Tree02, Tree03 and WoodenFence match
            // no case and stay silent, though all five names pay 10 coins.
            playSound(hitObject);
            HudMenuListener hud = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
            hud.SetExtraScore("+10 Coins");
            UserPrefs.totalCoins += 10;
        }
        else if (hitName == "LightPole")
        {
            // LightPole pays 5 coins with no sound.
            HudMenuListener hud = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
            hud.SetExtraScore("+5 Coins");
            UserPrefs.totalCoins += 5;
        }
        else if (hitObject.tag == "mine" || hitName == "OilDrum")
        {
            // Mine or OilDrum: blast sound, a 1.5-second movement freeze through surprised, and
            // damage: a health bar counter above 4 is set to 4, while 4 or below ends the game
            // through gameEnd.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BLASTSOUND);
            surprised();
            HudMenuListener healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HudMenuListener>();
            if (healthBar.BarCounter > 4)
            {
                healthBar.SetHealthBar(4);
            }
            else
            {
                healthBar.SetHealthBar(healthBar.BarCounter);
                gameEnd();
            }
        }
        else if (hitName == "Audi")
        {
            // Only a car whose CarBlast.alreadyBlast is false is handled; it counts toward the
            // level target like food, but without the CollisionDetect debounce.
            if (!hitObject.GetComponent<CarBlast>().alreadyBlast)
            {
                // Same countdown and exact-zero check as a food hit.
                Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]--;
                if (Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] == 0)
                {
                    Invoke("LevelComplete", 1.6f);
                }
                // Gear, torque and both RPM limits are zeroed on the car's TraficController, and
                // the component itself is removed two seconds later.
                TraficController traffic = hitObject.GetComponent<TraficController>();
                traffic.CurrentGear = 0;
                traffic.EngineTorque = 0;
                traffic.MaxEngineRPM = 0;
                traffic.MinEngineRPM = 0;
                Debug.LogError("cx");
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.VEHICLECOLLISION);
                Attack();
                // AddForce with the default ForceMode.Force applies 250 upward for this one
                // physics step, so the lift the car gets is divided by its mass.
                collisionInfo.rigidbody.AddForce(Vector3.up * 250);
                CarBlast blast = hitObject.GetComponent<CarBlast>();
                blast.blastCar();
                Destroy(hitObject.GetComponent<TraficController>(), 2);
            }
        }
        else if (hitName == "MonsterTruck")
        {
            // MonsterTruck plays the collision sound and the attack clip only; it does not count
            // toward the target.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.VEHICLECOLLISION);
            Attack();
        }
        else if (hitObject.tag == "Bullet" || hitName == "AxeMan")
        {
            // Bullet or AxeMan: movement freeze, blood effect and damage; a counter above 1 sets
            // the bar to 3 and returns the idle pose after 0.5 s, while 1 or below ends the game.
            surprised();
            playerBleed();
            HudMenuListener healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HudMenuListener>();
            if (healthBar.BarCounter > 1)
            {
                healthBar.SetHealthBar(3);
                bulletHit();
            }
            else
            {
                healthBar.SetHealthBar(healthBar.BarCounter);
                gameEnd();
            }
        }
    }

    /// <summary>
    /// Timer target for the food debounce; reopens food hits 2.5 seconds after one was counted.
    /// </summary>
    void CheckCollision()
    {
        CollisionDetect = false;
    }

    /// <summary>
    /// Queues resetIdle half a second after a bullet hit.
    /// </summary>
    void bulletHit()
    {
        Invoke("resetIdle", 0.5f);
    }

    /// <summary>
    /// Sets only IsIdle; the other motion bools keep whatever the next movement step writes.
    /// </summary>
    void resetIdle()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsIdle", true);
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Chooses a sound by the hit object's exact name, and names without a case play nothing;
    /// OnCollisionEnter sends only tree and fence names here.
    /// </summary>
    void playSound(GameObject collider)
    {
        switch (collider.name)
        {
            case "Tree":
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TREEFALLINGSOUND);
                break;
            case "Prey":
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
                break;
            case "bufallo":
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUFALLOSOUND);
                break;
            case "Deer":
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DEERSOUND);
                break;
            case "Zebra":
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ZEBRASOUND);
                break;

        }
    }

    /// <summary>
    /// Starts the failure ending: CAMERAROTATION with the mow sound, a slower 30-degree spin, a
    /// kinematic rigidbody so physics no longer moves the body, and GameOver one second later to
    /// mark the level finished. Since isLevelFailOrComplete stays false, the spin ends in CRASHED
    /// or TIMEOVER.
    /// </summary>
    public void gameEnd()
    {
        Debug.LogError("Game End");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MOWSOUND, GameManager.GameState.CAMERAROTATION);
        rotationAngle = 30; 
        this.gameObject.rigidbody.isKinematic = true;
        Invoke("GameOver", 1);
    }

    /// <summary>
    /// Uses the same 1.6-second delay as the food countdown; LevelComplete's own guard means
    /// repeated calls complete the level once.
    /// </summary>
    public void GameLevelComplete() //Callout from Boundary collider
    {
        Invoke("LevelComplete", 1.6f);
    }

    public void GameLevelFail()
    {
        gameEnd();
    }

    /// <summary>
    /// Sets isLevelFailOrComplete false and isLevelFinished true, so any LevelComplete still
    /// pending is refused and the spin ends as a failure.
    /// </summary>
    public void GameOver()
    {
        isLevelFailOrComplete = false;
        isLevelFinished = true;
    }

    /// <summary>
    /// SendMessage uses the default RequireReceiver option, so Unity logs an error if nothing on
    /// the main camera has a SetLionCamera method.
    /// </summary>
    void changeCamState()
    {
        GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("SetLionCamera");
    }

    /// <summary>
    /// Delayed completion handler. It does nothing unless the state is still GAMEPLAY and the level
    /// is not finished, so a countdown that reaches zero after a fatal hit, or a second scheduled
    /// call, gives no reward.
    /// </summary>
    void LevelComplete()
    {
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isLevelFinished) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MOWSOUND, GameManager.GameState.CAMERAROTATION);

            rotationAngle = 30;
            this.rigidbody.isKinematic = true;
            // emptyBody is placed 10 units up in its parent's space before the spin starts.
            emptyBody.transform.localPosition = new Vector3(0, 10, 0);

            this.gameObject.GetComponent<Animator>().SetBool("IsIdle", true);
            this.gameObject.GetComponent<Animator>().SetBool("InMotion", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);

            isLevelFailOrComplete = true;
            isLevelFinished = true;
            GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("SetLionCamera");
            // The level-complete reward is added once, because isLevelFinished blocks any later
            // LevelComplete.
            SingeltonBase<GameManager>.Instance.AddCoins(Constants.LEVELCOMPLETEREWARD);
        }

    }

    /// <summary>
    /// Reads this step's input and sets both the Animator bools and the movement. Android, iPhone
    /// and the two editors use joystick or tilt by mode; any other platform uses the Horizontal and
    /// Vertical axes.
    /// </summary>
    public void PlayerMovement()
    {
        Animator animator = this.gameObject.GetComponent<Animator>();

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Joystick bands on position.y: from -0.03 up to 0.1 stands and turns in place, above
            // 0.1 to 0.15 walks, 0.15 and up runs, between -0.25 and -0.1 backs up, and below
            // -0.25 backs up faster. Values in the gaps, such as exactly 0.1 or -0.05, match no
            // band and leave the Animator as it was.
            if (UserPrefs.accelerometerFactor == 2 && !Constants.isWhip)
            {
                // After a run, releasing the stick plays a short run-out instead of stopping dead.
                // Invoke is queued on every step of the release, and the first call, 1.2 s later,
                // clears isPreviousStateRun and ends the run-out.
                if (!joyStick.isJoyStickAlive && isPreviousStateRun)
                {
                    RunBeforeIdle();
                    Invoke("setRunBeforeIdle", 1.2f);
                }
                else if (joyStick.position.y >= -0.03 && joyStick.position.y < 0.1)
                {
                    // A small right push near neutral plays the side-walk clip while the body
                    // creeps forward at a quarter of walkSpeed and yaws at x times 50 degrees per
                    // second, 25 for x = 0.5; each such step queues SetIdle one second later.
                    if (joyStick.position.x > 0.01f)
                    {
                        animator.SetBool("IsWalkRight", true);
                        animator.SetBool("IsIdle", false);
                        rightturn = true;
                        Invoke("SetIdle", 1);
                        transform.Translate(new Vector3(0, 0, 0.25f * Constants.walkSpeed * Time.deltaTime));
                        transform.Rotate(new Vector3(0, joyStick.position.x * 50 * Time.deltaTime, 0));
                    }
                    else if (joyStick.position.x < -0.01f)
                    {
                        animator.SetBool("IsWalkLeft", true);
                        animator.SetBool("IsIdle", false);
                        transform.Translate(new Vector3(0, 0, 0.25f * Constants.walkSpeed * Time.deltaTime));
                        transform.Rotate(new Vector3(0, joyStick.position.x * 50 * Time.deltaTime, 0));
                        leftturn = true;
                        Invoke("SetIdle", 1);
                    }
                    else
                    {
                        // Stick centred: restore the background sound and clear every motion bool.
                        if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.BGSOUND)
                        {
                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BGSOUND);
                        }
                        animator.SetBool("IsIdle", true);
                        animator.SetBool("IsWalk", false);
                        animator.SetBool("InMotion", false);
                        animator.SetBool("IsRun", false);
                        animator.SetBool("IsAttack", false);
                        animator.SetBool("IsDeath", false);
                        animator.SetBool("IsWalkBack", false);
                        animator.SetBool("IsHit", false);
                        animator.SetBool("IsWalkRight", false);
                        animator.SetBool("IsWalkLeft", false);
                        animator.SetBool("IsRightTurn", false);
                        animator.SetBool("IsLeftTurn", false);
                    }
                    // These clears run after either side-step or the centred pose.
                    animator.SetBool("InMotion", false);
                    animator.SetBool("IsRun", false);
                    animator.SetBool("IsAttack", false);
                    animator.SetBool("IsDeath", false);
                    animator.SetBool("IsWalkBack", false);
                    animator.SetBool("IsHit", false);
                }
                else if (joyStick.position.y > 0.1 && joyStick.position.y < 0.15)
                {
                    // Walk band: walk sound, first-move camera pull-back, an optional one-time
                    // side-walk clip, and the stick position passed to the Speed and Direction
                    // floats before the body is moved and turned.
                    if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.WALKSOUND)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WALKSOUND);
                    }
                    if (!shouldbefar)
                    {
                        shouldbefar = true;
                        getfarnow = true;
                    }
                    animator.SetBool("IsIdle", false);
                    // Beyond 0.06 sideways the side-walk clip starts once per latch, and SetRun
                    // half a second later switches to the run bool.
                    if (joyStick.position.x > 0.06f && !rightturn)
                    {
                        animator.SetBool("IsWalkRight", true);
                        rightturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else if (joyStick.position.x < -0.06f && !leftturn)
                    {
                        animator.SetBool("IsWalkLeft", true);
                        leftturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else
                    {
                        animator.SetBool("IsWalk", true);
                    }
                    animator.SetBool("InMotion", true);
                    animator.SetFloat("Speed", joyStick.position.y);
                    animator.SetFloat("Direction", joyStick.position.x);
                    animator.SetBool("IsRun", false);
                    animator.SetBool("IsAttack", false);
                    animator.SetBool("IsDeath", false);
                    animator.SetBool("IsWalkBack", false);
                    animator.SetBool("IsHit", false);
                    animator.SetBool("IsRightTurn", false);
                    animator.SetBool("IsLeftTurn", false);
                    playerTranslate();
                    playerTurn();
                }
                else if (joyStick.position.y >= 0.15)
                {
                    // Run band: the same flow as walking, but with the sharp-turn clips, the run
                    // bool and isPreviousStateRun set, so a later release triggers the run-out.
                    emptybody_position = emptyBody.transform;
                    if (!shouldbefar)
                    {
                        shouldbefar = true;
                        getfarnow = true;
                    }
                    animator.SetBool("IsIdle", false);
                    if (joyStick.position.x > 0.06f && !rightturn)
                    {
                        animator.SetBool("IsRightTurn", true);
                        rightturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else if (joyStick.position.x < -0.06f && !leftturn)
                    {
                        animator.SetBool("IsLeftTurn", true);
                        leftturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else
                    {
                        animator.SetBool("IsRun", true);
                    }
                    animator.SetBool("IsWalk", false);
                    animator.SetBool("InMotion", true);
                    animator.SetFloat("Speed", joyStick.position.y);
                    animator.SetFloat("Direction", direction);
                    animator.SetBool("IsAttack", false);
                    animator.SetBool("IsDeath", false);
                    animator.SetBool("IsWalkBack", false);
                    animator.SetBool("IsHit", false);
                    animator.SetBool("IsWalkRight", false);
                    animator.SetBool("IsWalkLeft", false);
                    isPreviousStateRun = true;
                    playerTranslate();
                    playerTurn();
                }
                else if (joyStick.position.y < -0.1 && joyStick.position.y > -0.25)
                {
                    // Backing up: playerTranslate sets the walk-back pose itself for y at or below
                    // 0.
                    playerTranslate();
                    playerTurn();
                }
                else if (joyStick.position.y < -0.25)
                {
                    isPreviousStateRun = true;
                    playerTranslate();
                    playerTurn();
                }
            }
            else if (UserPrefs.accelerometerFactor == 1 && !Constants.isWhip)
            {
                // Tilt bands on the change from the baseline: above -0.01 to below 0.12 stands,
                // above 0.12 up to 0.2 walks, above 0.2 runs, below -0.02 backs up; exactly 0.12
                // and the range from -0.02 to -0.01 match nothing. With a baseline of -0.6 and a
                // reading of -0.45 the value is 0.15, a walk.
                calculatedSpeed = Input.acceleration.y - refVal;
                // Checked before the bands: after a run, any value below 0.12 calls RunBeforeIdle.
                // In the standing band the idle bools that follow overwrite its run pose in the
                // same step, so only its forward drift and turn remain.
                if (calculatedSpeed < 0.12 && isPreviousStateRun)
                {
                    RunBeforeIdle();
                    Invoke("setRunBeforeIdle", 1);
                }
                if (calculatedSpeed > -0.01 && calculatedSpeed < 0.12)
                {
                    if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.BGSOUND)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BGSOUND);
                    }
                    animator.SetBool("IsIdle", true);
                    animator.SetBool("IsWalk", false);
                    animator.SetBool("InMotion", false);
                    animator.SetBool("IsRun", false);
                    animator.SetBool("IsAttack", false);
                    animator.SetBool("IsDeath", false);
                    animator.SetBool("IsWalkBack", false);
                    animator.SetBool("IsHit", false);
                    animator.SetBool("IsWalkRight", false);
                    animator.SetBool("IsWalkLeft", false);
                    animator.SetBool("IsRightTurn", false);
                    animator.SetBool("IsLeftTurn", false);
                }
                else if (calculatedSpeed > 0.12 && calculatedSpeed <= 0.2)
                {
                    // Tilt walk follows the joystick walk band, except that InMotion and the Speed
                    // and Direction floats are not written.
                    if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.WALKSOUND)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WALKSOUND);
                    }
                    if (!shouldbefar)
                    {
                        shouldbefar = true;
                        getfarnow = true;
                    }
                    animator.SetBool("IsIdle", false);
                    // Turn clips use the raw sideways tilt with a 0.06 dead zone. The actual yaw
                    // is applied in playerTurn with a 0.05 dead zone.
                    if (Input.acceleration.x > 0.06f && !rightturn)
                    {
                        animator.SetBool("IsWalkRight", true);
                        rightturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else if (Input.acceleration.x < -0.06f && !leftturn)
                    {
                        animator.SetBool("IsWalkLeft", true);
                        leftturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else
                    {
                        animator.SetBool("IsWalk", true);
                    }
                    animator.SetBool("IsRun", false);
                    animator.SetBool("IsAttack", false);
                    animator.SetBool("IsDeath", false);
                    animator.SetBool("IsWalkBack", false);
                    animator.SetBool("IsHit", false);
                    animator.SetBool("IsRightTurn", false);
                    animator.SetBool("IsLeftTurn", false);
                    playerTranslate();
                    playerTurn();
                }
                else if (calculatedSpeed > 0.2)
                {
                    // Tilt run: sharp-turn clip or run bool, and isPreviousStateRun for the later
                    // run-out.
                    emptybody_position = emptyBody.transform;
                    if (!shouldbefar)
                    {
                        shouldbefar = true;
                        getfarnow = true;
                    }
                    animator.SetBool("IsIdle", false);
                    if (Input.acceleration.x > 0.06f && !rightturn)
                    {
                        animator.SetBool("IsRightTurn", true);
                        rightturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else if (Input.acceleration.x < -0.06f && !leftturn)
                    {
                        animator.SetBool("IsLeftTurn", true);
                        leftturn = true;
                        Invoke("SetRun", 0.5f);
                    }
                    else
                    {
                        animator.SetBool("IsRun", true);
                    }
                    animator.SetBool("IsWalk", false);
                    animator.SetBool("IsAttack", false);
                    animator.SetBool("IsDeath", false);
                    animator.SetBool("IsWalkBack", false);
                    animator.SetBool("IsHit", false);
                    animator.SetBool("IsWalkRight", false);
                    animator.SetBool("IsWalkLeft", false);
                    isPreviousStateRun = true;
                    playerTranslate();
                    playerTurn();
                }
                else if (calculatedSpeed < -0.02)
                {
                    // Backward tilt: playerTranslate sets the walk-back pose and moves the body
                    // back.
                    playerTranslate();
                    playerTurn();
                }
            }
            else if (Constants.isWhip)
            {
                // Whip mode ignores forward input: the run pose is held and whipMovement moves
                // forward at a fixed speed while playerTurn steers.
                if (!animator.GetBool("IsRun"))
                {
                    animator.SetBool("IsRun", true);
                }
                animator.SetBool("IsWalk", false);
                animator.SetBool("IsAttack", false);
                animator.SetBool("IsIdle", false);
                animator.SetBool("IsDeath", false);
                animator.SetBool("IsLeftTurn", false);
                animator.SetBool("IsRightTurn", false);
                animator.SetBool("IsWalkBack", false);
                animator.SetBool("IsAttackOnPress", false);
                whipMovement();
                playerTurn();
            }
        }
        else if (!isAttacked)
        {
            // Keyboard bands on the Vertical axis: above 0.01 to below 0.1 walks, above 0.1 runs,
            // below -0.1 backs up, and anything else, including exactly 0.1, stands; whip mode
            // replaces all four.
            float vertical = Input.GetAxis("Vertical");
            if (vertical > 0.01f && vertical < 0.1f && !Constants.isWhip)
            {
                // Moving clears the kinematic flag that gameEnd and LevelComplete set.
                this.rigidbody.isKinematic = false;
                if (!animator.GetBool("IsWalk"))
                {
                    animator.SetBool("IsWalk", true);
                }
                animator.SetBool("IsRun", false);
                animator.SetBool("IsAttack", false);
                animator.SetBool("IsIdle", false);
                animator.SetBool("IsDeath", false);
                animator.SetBool("IsLeftTurn", false);
                animator.SetBool("IsRightTurn", false);
                animator.SetBool("IsWalkBack", false);
                animator.SetBool("IsAttackOnPress", false);
                playerTranslate();
            }
            else if (vertical > 0.1f && !Constants.isWhip)
            {
                this.rigidbody.isKinematic = false;
                if (!animator.GetBool("IsRun"))
                {
                    animator.SetBool("IsRun", true);
                }
                animator.SetBool("IsWalk", false);
                animator.SetBool("IsAttack", false);
                animator.SetBool("IsIdle", false);
                animator.SetBool("IsDeath", false);
                animator.SetBool("IsLeftTurn", false);
                animator.SetBool("IsRightTurn", false);
                animator.SetBool("IsWalkBack", false);
                animator.SetBool("IsAttackOnPress", false);
                isPreviousStateRun = true;
                playerTranslate();
            }
            else if (vertical < -0.1f && !Constants.isWhip)
            {
                this.rigidbody.isKinematic = false;
                if (!animator.GetBool("IsWalkBack"))
                {
                    animator.SetBool("IsWalkBack", true);
                }
                animator.SetBool("IsIdle", false);
                animator.SetBool("IsWalk", false);
                animator.SetBool("IsAttack", false);
                animator.SetBool("IsHit", false);
                animator.SetBool("IsDeath", false);
                animator.SetBool("IsRollingDeath", false);
                animator.SetBool("IsRun", false);
                animator.SetBool("IsRunFast", false);
                animator.SetBool("IsAttackOnPress", false);
                isPreviousStateRun = true;
                playerTranslate();
            }
            else if (!Constants.isWhip)
            {
                if (!animator.GetBool("IsIdle"))
                {
                    animator.SetBool("IsIdle", true);
                }
                animator.SetBool("IsWalk", false);
                animator.SetBool("IsRun", false);
                animator.SetBool("IsAttack", false);
                animator.SetBool("IsHit", false);
                animator.SetBool("IsDeath", false);
                animator.SetBool("IsRollingDeath", false);
                animator.SetBool("IsWalkBack", false);
                animator.SetBool("IsAttackOnPress", false);
            }
            else
            {
                if (!animator.GetBool("IsRun"))
                {
                    animator.SetBool("IsRun", true);
                }
                animator.SetBool("IsWalk", false);
                animator.SetBool("IsAttack", false);
                animator.SetBool("IsIdle", false);
                animator.SetBool("IsDeath", false);
                animator.SetBool("IsLeftTurn", false);
                animator.SetBool("IsRightTurn", false);
                animator.SetBool("IsWalkBack", false);
                animator.SetBool("IsAttackOnPress", false);
                whipMovement();
                // The joystick is only looked up in joystick mode; the keyboard axes steer below.
                if (joyStick != null && joyStick.isJoyStickAlive)
                {
                    playerTurn();
                }
            }

            float horizontal = Input.GetAxis("Horizontal");
            // Steering: while moving forward, Horizontal beyond 0.1 yaws at 40 degrees per second
            // per unit of input. Otherwise a held key applies a fixed turn of about 20 degrees on
            // each physics step in which the matching turn bool is false, not scaled by time, and
            // resetTurn clears the turn bools half a second later.
            if (vertical > 0.001f)
            {
                if (horizontal < -0.1 || horizontal > 0.1)
                {
                    transform.Rotate(new Vector3(0, horizontal * 40 * Time.deltaTime, 0));
                }
            }
            else if (horizontal < -0.1 && !animator.GetBool("IsLeftTurn"))
            {
                Invoke("resetTurn", 0.5f);
                // As in Start, rotation.x, y and z are quaternion components, so the turn is about
                // -20 degrees around y plus small offsets.
                gameObject.transform.Rotate(gameObject.transform.rotation.x, (gameObject.transform.rotation.y) - 20, gameObject.transform.rotation.z);
            }
            else if (horizontal > 0.1 && !animator.GetBool("IsRightTurn"))
            {
                gameObject.transform.Rotate(gameObject.transform.rotation.x, (gameObject.transform.rotation.y) + 20, gameObject.transform.rotation.z);
                Invoke("resetTurn", 0.5f);
            }
        }
    }

    /// <summary>
    /// Run-out after input drops: forces the run pose, drifts forward at 0.9 times walkSpeed per
    /// second and, outside joystick mode, yaws with tilt beyond 0.1 at 22 degrees per second per
    /// unit.
    /// </summary>
    void RunBeforeIdle()
    {
        Animator animator = this.gameObject.GetComponent<Animator>();
        if (!animator.GetBool("IsRun"))
        {
            animator.SetBool("IsRun", true);
        }
        animator.SetBool("IsWalk", false);
        animator.SetBool("IsAttack", false);
        animator.SetBool("IsIdle", false);
        animator.SetBool("IsDeath", false);
        animator.SetBool("IsLeftTurn", false);
        animator.SetBool("IsRightTurn", false);
        animator.SetBool("IsWalkBack", false);
        animator.SetBool("IsAttackOnPress", false);
        transform.Translate(new Vector3(0, 0, 0.9f * Constants.walkSpeed * Time.deltaTime));
        if (UserPrefs.accelerometerFactor != 2 && (Input.acceleration.x < -0.1 || Input.acceleration.x > 0.1))
        {
            transform.Rotate(new Vector3(0, Input.acceleration.x * 22 * Time.deltaTime, 0));
        }
    }

    /// <summary>
    /// Ends the run-out; queued with a 1 or 1.2 second delay.
    /// </summary>
    void setRunBeforeIdle()
    {
        isPreviousStateRun = false;
    }

    /// <summary>
    /// Fixed forward speed of 52.5 units per second along local z, independent of walkSpeed and
    /// input.
    /// </summary>
    void whipMovement()
    {
        transform.Translate(new Vector3(0, 0, 52.5f * Time.deltaTime));
    }

    /// <summary>
    /// Clears the four turn clip bools; queued half a second after a turn.
    /// </summary>
    void resetTurn()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
        this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
        this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
        this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
    }

    void setwolfRunTest()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsRun", true);
    }

    void resetWolfRunTest()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
    }

    /// <summary>
    /// Moves the body along its local z axis from the input PlayerMovement just read; tilt mode
    /// uses calculatedSpeed, so this must run after PlayerMovement sets it.
    /// </summary>
    void playerTranslate()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (UserPrefs.accelerometerFactor == 2 && !Constants.isWhip)
            {

                if (joyStick.position.y > 0)
                {
                    // Forward speed scales with the push: y = 0.12 moves 0.12 times walkSpeed
                    // units per second.
                    Vector3 move = (new Vector3(0, 0, joyStick.position.y) * Constants.walkSpeed) * Time.deltaTime;
                    transform.Translate(move);
                }
                else
                {
                    // y at or below 0 is a back-up: first-move camera pull-back, walk sound, only
                    // the walk-back pose, and the run-out flag cleared so releasing the stick
                    // stops at once.
                    if (!shouldbefar)
                    {
                        shouldbefar = true;
                        getfarnow = true;
                    }

                    if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.WALKSOUND)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WALKSOUND);
                    }
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
                    this.gameObject.GetComponent<Animator>().SetBool("InMotion", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", true);
                    this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsIdle", false);
                    isPreviousStateRun = false;

                    // Back-up speed ignores walkSpeed: y = -0.5 gives -0.5 times 12, so 6 units
                    // per second backward.
                    Vector3 move = (new Vector3(0, 0, joyStick.position.y) * 12) * Time.deltaTime;
                    transform.Translate(move);
                }
            }
            else if ((UserPrefs.accelerometerFactor == 1 )&& !Constants.isWhip)
            {
                // Tilt forward above 0.12 moves at calculatedSpeed times twice walkSpeed, so 0.15
                // gives 0.3 times walkSpeed per second; between -0.02 and 0.12 nothing moves.
                if (calculatedSpeed > 0.12)
                {
                    Debug.LogError("Calculated speed is high now runnnnnnnnnnnnnnnnnnnnnnnnnnn ");
                    Vector3 move = (new Vector3(0, 0, (calculatedSpeed) * Constants.walkSpeed * 2)) * Time.deltaTime;
                    transform.Translate(move);
                }
                else if (calculatedSpeed < -0.02)
                {
                    // Backward tilt mirrors the joystick back-up pose but leaves
                    // isPreviousStateRun alone; speed is calculatedSpeed times 7, so -0.3 backs up
                    // at 2.1 units per second.
                    if (!shouldbefar)
                    {
                        shouldbefar = true;
                        getfarnow = true;
                    }


                    if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.WALKSOUND)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WALKSOUND);
                    }
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsAttack", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
                    this.gameObject.GetComponent<Animator>().SetBool("InMotion", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", true);
                    this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
                    this.gameObject.GetComponent<Animator>().SetBool("IsIdle", false);

                    Vector3 move = (new Vector3(0, 0, calculatedSpeed * 7)) * Time.deltaTime;
                    transform.Translate(move);
                }
            }
        }
        else if (!isAttacked)
        {
            if (Constants.isWhip)
            {
                Vector3 Trans = Vector3.zero;
                if (Input.GetAxis("Vertical") > 0)
                {
                    Trans = new Vector3(0, 0, 10) * Time.deltaTime;
                }
                else
                {
                    Trans = new Vector3(0, 0, -10) * Time.deltaTime;
                }
                transform.Translate(Trans);
            }
            else
            {
                // Keyboard speed is the Vertical axis times 6 units per second, so 0.05 moves at
                // 0.3 and full input at 6.
                float y = Input.GetAxis("Vertical");
                Vector3 move = (new Vector3(0, 0, y) * 6) * Time.deltaTime;
                transform.Translate(move);
            }
        }
    }
    /// <summary>
    /// Yaw from input: with the joystick alive, sideways position beyond 0.06 turns at x times 50
    /// degrees per second; otherwise, including a released joystick in mode 2, device tilt beyond
    /// 0.05 turns at the same rate. Tilt x = 0.3 gives 15 degrees per second.
    /// </summary>
    void playerTurn()
    {
        if (UserPrefs.accelerometerFactor == 2 && joyStick.isJoyStickAlive == true)
        {
            if (joyStick.position.x > 0.06)
            {

                Vector3 rotation = (new Vector3(0, (joyStick.position.x) * 50, 0)) * Time.deltaTime;
                transform.Rotate(rotation);
            }
            else if (joyStick.position.x < -0.06)
            {
                Vector3 rotation = (new Vector3(0, (joyStick.position.x) * 50, 0)) * Time.deltaTime;
                transform.Rotate(rotation);
            }
        }
        else if (Input.acceleration.x < -0.05)
        {
            Vector3 rotation = (new Vector3(0, Input.acceleration.x * 50, 0)) * Time.deltaTime;
            transform.Rotate(rotation);
        }
        else if (Input.acceleration.x > 0.05)
        {
            Vector3 rotation = (new Vector3(0, Input.acceleration.x * 50, 0)) * Time.deltaTime;
            transform.Rotate(rotation);
        }
    }

    /// <summary>
    /// Snap-turns by about 20 degrees: left when tilt x is below -0.1, right in every other case
    /// including a level device; both modes act the same, and any other mode only sets
    /// isAlreadyReset.
    /// </summary>
    void turnWhileStanding()
    {
        isAlreadyReset = true;
        if (UserPrefs.accelerometerFactor == 2)
        {
            if (Input.acceleration.x < -0.1)
            {

                gameObject.transform.Rotate(gameObject.transform.rotation.x, (gameObject.transform.rotation.y) - 20, gameObject.transform.rotation.z);
                Invoke("resetTurn", 0.5f);
            }
            else
            {
                gameObject.transform.Rotate(gameObject.transform.rotation.x, (gameObject.transform.rotation.y) + 20, gameObject.transform.rotation.z);
                Invoke("resetTurn", 0.5f);
            }
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            if (Input.acceleration.x < -0.1)
            {

                gameObject.transform.Rotate(gameObject.transform.rotation.x, (gameObject.transform.rotation.y) - 20, gameObject.transform.rotation.z);
                Invoke("resetTurn", 0.5f);
            }
            else
            {
                gameObject.transform.Rotate(gameObject.transform.rotation.x, (gameObject.transform.rotation.y) + 20, gameObject.transform.rotation.z);
                Invoke("resetTurn", 0.5f);
            }
        }
    }

    /// <summary>
    /// Gravity is on for two seconds. A second call inside that window queues a second reset, but
    /// the first one still fires two seconds after the first call and ends that window early.
    /// </summary>
    public void setGravity()
    {
        this.rigidbody.useGravity = true;
        Invoke("resetGravity", 2);
    }

    void resetGravity()
    {
        Debug.LogError("Reseting Gravity");
        this.rigidbody.useGravity = false;
    }

    void RemovePhysics()
    {
    }

    void AddPhysics()
    {
    }

    /// <summary>
    /// Sets motor_max by UserPrefs.currentVehicle; values other than 1, 2 and 3 keep the current
    /// value.
    /// </summary>
    void SharkSpeed()
    {
        switch (UserPrefs.currentVehicle)
        {
            case 1:
                motor_max = 64;
                break;
            case 2:
                motor_max = 22;
                break;
            case 3:
                motor_max = 25;
                break;
        }
    }

    /// <summary>
    /// Freezes movement for 1.5 seconds; a second hit while frozen neither extends nor restarts the
    /// timer.
    /// </summary>
    void surprised()
    {
        if (!isSurprised)
        {
            Debug.LogError("Surprised");
            isSurprised = true;
            Invoke("resetSurprise", 1.5f);
        }
    }

    /// <summary>
    /// Clears the freeze only if play is still going on; after a fatal hit the flag stays set, so
    /// movement remains blocked through the ending.
    /// </summary>
    public void resetSurprise()
    {
        Debug.LogError("resetSurprise ");
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            isSurprised = false;
        }
    }

    /// <summary>
    /// Attack on a button press: the attack pose with all other motion bools cleared and a
    /// 0.2-second movement lock. resetAttack clears only the lock; IsAttack stays set until a
    /// movement branch clears it.
    /// </summary>
    public void AttackOnPress()
    {
        if (!isAttacked)
        {
            isAttacked = true;
            Animator animator = this.gameObject.GetComponent<Animator>();
            animator.SetBool("IsAttack", true);
            animator.SetBool("IsWalk", false);
            animator.SetBool("IsRun", false);
            animator.SetBool("IsDeath", false);
            animator.SetBool("IsWalkBack", false);
            animator.SetBool("IsHit", false);
            animator.SetBool("IsRightTurn", false);
            animator.SetBool("IsLeftTurn", false);
            animator.SetBool("IsWalkRight", false);
            animator.SetBool("IsWalkLeft", false);
            animator.SetBool("IsIdle", false);
            animator.SetBool("InMotion", false);
            Invoke("resetAttack", 0.2f);
        }
    }

    /// <summary>
    /// Collision attack with a 0.5-second lock; unlike AttackOnPress it leaves IsIdle and InMotion
    /// untouched.
    /// </summary>
    public void Attack()
    {
        if (!isAttacked)
        {
            isAttacked = true;
            this.gameObject.GetComponent<Animator>().SetBool("IsWalk", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRun", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsAttack", true);
            this.gameObject.GetComponent<Animator>().SetBool("IsDeath", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkBack", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsHit", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
            this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);

            Invoke("resetAttack", 0.5f);
        }
    }

    /// <summary>
    /// VelocityChange ignores mass and adds 5 units per second up and 7 forward in local axes at
    /// once.
    /// </summary>
    void ApplyForceJump()
    {
        Vector3 jump = new Vector3(0, 5, 7);
        rigidbody.AddRelativeForce(jump, ForceMode.VelocityChange);
    }

    void resetAttack()
    {
        isAttacked = false;
    }

    /// <summary>
    /// Starts a jump: jumpState until landing on Plane001, gravity for two seconds, and the sound
    /// state switched to NONE.
    /// </summary>
    void Jump()
    {
        jumpState = true;
        setGravity();

        if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.NONE)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        }
    }

    /// <summary>
    /// Adds 10.75 up and 5.5 forward as an instant velocity change, then sets the ConstantForce to
    /// 100000 downward; the object needs a ConstantForce component, or GetComponent returns null
    /// and the log line throws.
    /// </summary>
    void ApplyForce()
    {
        Vector3 jump = new Vector3(0, 10.75f, 5.5f);
        rigidbody.AddRelativeForce(jump, ForceMode.VelocityChange);

        Debug.LogError(" constant force apply jump=" + this.gameObject.GetComponent<ConstantForce>().force);
        this.gameObject.GetComponent<ConstantForce>().force = new Vector3(0, -100000, 0);

    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so the splat appears at
    /// bloodSplatPos 0, 1 or 2; the spawned object is not destroyed here.
    /// </summary>
    void playerBleed()
    {
        Instantiate(bloodSplat, bloodSplatPos[UnityEngine.Random.Range(0, 3)].position, Quaternion.identity);
    }

    void JumpWaterSplashBleeed()
    {

    }
    /// <summary>
    /// Tutorial callout for episode 1, level 1 only: the touch prefab in joystick mode, the tilt
    /// prefab otherwise, plus a design event logged through GAManager. Start (joystick mode) and
    /// setAccelerometerReference (tilt) both call it.
    /// </summary>
    void CreateCallOut()
    {
        if (UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1)
        {
            Debug.LogError("Create Call out ");

            if (UserPrefs.accelerometerFactor == 2)
            {
                Instantiate(Resources.Load("TouchCallOut"));
            }
            else
            {
                Instantiate(Resources.Load("TiltCallOut"));
            }
            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Tutorial");
        }
    }

    void backToIdle()
    {
    }

    /// <summary>
    /// End of a turn clip: clears both sharp-turn bools, sets the run bool and keeps only the latch
    /// of the side just turned; if both latches were set, leftturn wins.
    /// </summary>
    void SetRun()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsLeftTurn", false);
        this.gameObject.GetComponent<Animator>().SetBool("IsRun", true);
        this.gameObject.GetComponent<Animator>().SetBool("IsRightTurn", false);
        if (leftturn == true)
        {
            rightturn = false;
        }
        if (rightturn == true)
        {
            leftturn = false;
        }
    }

    /// <summary>
    /// Walking counterpart of SetRun for the side-walk clips, with the same latch rule.
    /// </summary>
    void SetWalk()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsWalk", true);
        this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
        this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
        if (leftturn == true)
        {
            rightturn = false;
        }
        if (rightturn == true)
        {
            leftturn = false;
        }
    }
    /// <summary>
    /// Same body as SetWalk: IsWalk is set, not IsIdle.
    /// </summary>
    void SetIdle()
    {
        this.gameObject.GetComponent<Animator>().SetBool("IsWalk", true);
        this.gameObject.GetComponent<Animator>().SetBool("IsWalkLeft", false);
        this.gameObject.GetComponent<Animator>().SetBool("IsWalkRight", false);
        if (leftturn == true)
        {
            rightturn = false;
        }
        if (rightturn == true)
        {
            leftturn = false;
        }
    }
    /// <summary>
    /// Latch setters: setIsLeft and setIsRight set one side only, while setLeftTurn and
    /// setRightTurn also clear the other.
    /// </summary>
    void setIsLeft()
    {
        Debug.LogError("is left true");
        leftturn = true;
    }
    void setIsRight()
    {
        rightturn = true;
    }
    void setLeftTurn()
    {
        leftturn = true;
        rightturn = false;
    }
    void setRightTurn()
    {
        rightturn = true;
        leftturn = false;
    }

    GameObject dust;

    Transform emptybody_position;
    /// <summary>
    /// Scene anchors and effect prefabs assigned in the inspector; the effect methods below spawn
    /// at these anchors.
    /// </summary>
    public GameObject dustposition;
    public GameObject furiousposition;
    float direction = 0f;

    public GameObject dusteffect, furiouseffect;

    /// <summary>
    /// Spawns a dust effect during GAMEPLAY, turned to face along emptyBody's world position as
    /// seen from the world origin, removes it after one second, and switches to the run sound if
    /// another sound is active.
    /// </summary>
    void instantiateDustEffect()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            Quaternion newquat = Quaternion.LookRotation(emptyBody.transform.position);
            dustposition.transform.rotation = newquat;
        
            dust = (GameObject)Instantiate(dusteffect, dustposition.transform.position, Quaternion.identity);
            dust.transform.rotation = newquat;
            Destroy(dust, 1f);
            if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.RUNSOUND)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.RUNSOUND);
            }
        }
    }
    /// <summary>
    /// Copies the effect prefab's rotation onto the anchor and spawns the effect there for one
    /// second, playing the hoof sound on every call, only during GAMEPLAY.
    /// </summary>
    void instantiateFuriousEffect()
    {

        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HOOFSOUND);
            furiousposition.transform.rotation = furiouseffect.transform.rotation;

            GameObject furious = (GameObject)Instantiate(furiouseffect, furiousposition.transform.position, furiousposition.transform.rotation);

            Destroy(furious, 1);

        }


    }

    /// <summary>
    /// Launch velocity that reaches the target's position under Physics.gravity when fired at the
    /// given elevation angle in degrees. Example: a target 10 units away on level ground at 45
    /// degrees, with gravity of 9.81, gives sqrt(10 × 9.81 / 1), about 9.9 units per second. Angles
    /// near 0 or 90 make the Tan and Sin divisions blow up.
    /// </summary>
    public Vector3 ballisticVel(Transform target, float angle)
    {   //target veloctiy it needs to reach
        Vector3 dir = target.position - transform.position;  // get target direction

        float h = dir.y;  // get height difference

        dir.y = 0;  // retain only the horizontal direction

        float dist = dir.magnitude;  // get horizontal distance

        float a = angle * Mathf.Deg2Rad;  // convert angle to radians

        dir.y = dist * Mathf.Tan(a);  // set dir to the elevation angle

        dist += h / Mathf.Tan(a); // correct for small height differences               

        // calculate the velocity magnitude

        float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));

        // dir now points at the elevation angle, so scaling its unit vector by the speed gives the
        // launch vector.
        return vel * dir.normalized;
    }


    /// <summary>
    /// Switches to the walk sound only when another sound state is active; MowSound below follows
    /// the same pattern.
    /// </summary>
    void PlayBackSound()
    {
        if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.WALKSOUND)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WALKSOUND);
        }

    }

    void MowSound()
    {
        if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.MOWSOUND)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MOWSOUND);
        }
    }
    /// <summary>
    /// Destroys the WhipCallOut-tagged object if one exists; Update queues this four seconds after
    /// each frame of calibrated tilt play.
    /// </summary>
    void destroyWhipCallOut()
    {
        GameObject go = GameObject.FindGameObjectWithTag("WhipCallOut");
        if (go != null)
        {
            Destroy(go);
        }
    }

}
