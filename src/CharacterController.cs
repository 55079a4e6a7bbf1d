/*
 * One component drives both the player and every NPC, with isPlayer choosing the branch in each
 * method. For the player, Update takes queued Actions, turns toward a side and dashes with the
 * range collider on. For an NPC, it walks toward the player; when the player's "Range" trigger
 * reaches it, it dies, fades and raises the score. If instead it touches the "Player" collider
 * first, it strikes and ends the run. Shared state is the playerState string, the integer state
 * sent to the Animator, and Globals flags such as ending and slowFactor. Coroutines are started by
 * name, so those method names must not change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterController : MonoBehaviour {

    /// <summary>
    /// Values set in this class are "standing", "running", "recoveringAfterHit",
    /// "recoveringAfterMiss" and "dying". updateInput only consumes queued actions in the first and
    /// third.
    /// </summary>
    public string playerState = "standing";

    private bool rightPressed;
    private bool leftPressed;

    public Animator anim;
    public GameObject rig;
    public bool isPlayer;
    public GameObject npcInFront;
    public CharacterController player;
    public bool facingPlayer = false;
    /// <summary>
    /// 1 means rotation 0, set by turnRight, and -1 means the rig is turned 180 degrees by
    /// turnLeft. The sign also sets the direction of walking, dashing and the stopper offset.
    /// </summary>
    public int side;
    public float range;
    public NpcGenerator generator;
    public NpcGenerator leftGenerator;
    public NpcGenerator rightGenerator;
    public int hitResult;
    public List<int> comboList;
    /// <summary>
    /// NPCs send this to the Animator "State" parameter. die sets -1, walking or a reset sets 0,
    /// striking sets 1, the animHit event sets 2, and a collision or being struck sets 4.
    /// </summary>
    public int state;

    private GameObject target;

    public SpriteRenderer sr1;
    public SpriteRenderer sr2;
    public SpriteRenderer sr3;
    public SpriteRenderer sr4;
    public SpriteRenderer sr5;
    public SpriteRenderer sr6;
    public SpriteRenderer sr7;
    public SpriteRenderer sr8;
    public SpriteRenderer sr9;
    public SpriteRenderer sr10;

    public string gotHitAnimationName;
    public float npcAnimationSpeed;
    public int playerHealth;

    /// <summary>
    /// Set by the striking NPC's hitSucceeded to that NPC's side.
    /// </summary>
    public int hitSide;

    /// <summary>
    /// Holds Action objects. updateInput removes at most one per frame, oldest first. The queue is
    /// cleared on a miss and when the player is struck.
    /// </summary>
    public ArrayList actionQueue;
    public int verticalHitSide;
    /// <summary>
    /// A horizontalSide of -1 runs leftAction and any other value runs rightAction. verticalSide is
    /// copied into verticalHitSide before the action runs.
    /// </summary>
    public class Action
    {
        public int horizontalSide;
        public int verticalSide;
        public Action(int x,int y)
        {
            horizontalSide = x;
            verticalSide = y;
        }
    }
    public List<GameObject> indicatorList;
    public GameObject rangeChecker;

    public bool isStarted;
    public bool endingNpc;
    public AudioSource audio;
    public AudioSource audio2;
    public GameObject head;

    public Animator camAnimation;
    /// <summary>
    /// Start overwrites shakeDuration with 0.55 and magnitude with 2, so these initializers and any
    /// Inspector values do not reach Shake.
    /// </summary>
    public float shakeDuration = 0.1f;
    public float speed = 1.0f;
    public float magnitude = 3f;
    private float x;
    private float y;

    public SpriteRenderer flasher;

    public GameObject profilePicture;
    public SpriteRenderer profileBorder;
    public BoxCollider2D rangeCollider;
    public GameObject stopper;
    public CharacterController enemy;

    // Use this for initialization
    public void Awake()
    {
        // Fetched in Awake so the Animator is ready before the first Update, which reads it every
        // frame.
        anim = rig.GetComponent<Animator>();

    }
    /// <summary>
    /// Resets per-spawn state. Only the player initializes PlayerProfile and derives its range.
    /// </summary>
    public void Start()
    {
        playerState = "standing";
        shakeDuration = .55f;
        magnitude = 2;
        actionQueue = new ArrayList();
        playerHealth = 5;
        npcAnimationSpeed = 1;
        if (isPlayer)
        {
            PlayerProfile.Initialize();
            side = 1;
            // Range grows linearly with profile speed. For example, speed 2 gives 2*2+6 = 10.
            range = PlayerProfile.speed * 2 + 6;
        }
    }


    public double duration;
    public double duration3;
    private void Update()
    {
        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        if (isPlayer && isStarted)
        {
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            // The camera moves a fraction of the gap each frame, not snapping. It heads toward the
            // head's x and 5 above the head's local y, and keeps its z.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(head.transform.position.x, 5 + head.transform.localPosition.y, Camera.main.transform.position.z), Time.deltaTime * 2);
            rangeChecker.transform.position = transform.position;
            // The view widens by 25 units per second until it reaches 34. The else branch clamps
            // any overshoot; for example, a size of 33.9 plus one step is cut back to 34.
            if (Camera.main.orthographicSize < 34)
            {
                Camera.main.orthographicSize += Time.deltaTime * 25;
            }
            else if (Camera.main.orthographicSize > 34)
            {
                Camera.main.orthographicSize = 34;
            }
        }
        else if (!isPlayer && profilePicture.activeInHierarchy)
        {
            // The NPC's profile picture follows its head, 15 units above it, and keeps its own
            // depth.
            profilePicture.transform.position = new Vector3(head.transform.position.x, head.transform.position.y + 15, profilePicture.transform.position.z);
        }
        // Global input is switched on and off every frame to mirror the player's isStarted flag.
        if (isPlayer && isStarted)
        {
            Globals.inputEnabled = true;
            updateInput();
        }
        else if (isPlayer && !isStarted)
        {
            Globals.inputEnabled = false;
        }
        if (!isPlayer)
        {
            if (tag != "dead")
            {
                npcLogic();
            }
        }
        updateAnimations();

        // Runs once per object, on the first frame it sees Globals.ending. NPCs not tagged "Dead"
        // destroy themselves, while dead ones finish their die coroutine. The striking NPC is
        // spared because hit() already set its endingNpc to true.
        if (Globals.ending == true && !endingNpc)
        {
            endingNpc = true;
            if (!isPlayer && tag != "Dead")
            {
                Destroy(gameObject);
            }
        }
        // After a successful dash the animHit event sets state to 2. The animation then crawls at
        // 0.01 until duration3, which hit() set to 0.4 s after the dash began. After that it plays
        // at normal speed and the player stands again unless dying.
        if (playerState == "recoveringAfterHit" && state == 2)
        {
            anim.speed = .01f;
            if (duration3 < Time.time)
            {
                anim.speed = 1;
                if (playerState != "dying")
                {
                    playerState = "standing";
                }
            }
        }
        else if (playerState == "recoveringAfterMiss")
        {
            if (duration < Time.time)
            {
                anim.speed = 1;
                if (playerState != "dying")
                {
                    playerState = "standing";
                }
            }
        }
        else if (playerState == "running")
        {

        }
    }
    public void hitContinue()
    {

    }
    private void updateAnimations()
    {
        if (!isPlayer)
        {
            // Walking speed drives the blend. For example, an x velocity of -30 gives Speed 1.
            // anim.speed is copied from npcAnimationSpeed every frame, so coroutines change NPC
            // playback through that field.
            anim.SetFloat("Speed", Mathf.Abs(rigidbody2D.velocity.x) / 30.0f);
            anim.SetInteger("State", state);
            anim.speed = npcAnimationSpeed;
        }

    }

    /// <summary>
    /// Only the head of the queue is handled each frame, and only while standing or recovering from
    /// a hit. In other states the actions stay queued.
    /// </summary>
    private void updateInput()
    {
        if (playerState == "standing" || playerState == "recoveringAfterHit")
        {

            if (actionQueue.Count > 0)
            {
                Action action = (Action)actionQueue[0];
                verticalHitSide = action.verticalSide;
                if (action.horizontalSide == -1)
                {
                    leftAction();
                }
                else
                {
                    rightAction();
                }
                actionQueue.RemoveAt(0);
            }
        }
    }
    /// <summary>
    /// Here side ends as 1 before hit(), so the dash goes toward +x. rightAction is the mirror
    /// image, ending with side -1.
    /// </summary>
    public void leftAction()
    {
        if (side != 1)
        {
            turnRight();
        }
        hit();
    }
    public void rightAction()
    {
        if (side != -1)
        {
            turnLeft();
        }
        hit();
    }

    /// <summary>
    /// An NPC in state 0 walks at Globals.speed*side*10; for example, speed 3 with side -1 gives
    /// -30. Once the NPC ahead is gone or tagged "Dead", this NPC becomes its generator's frontNpc,
    /// which the player's hit() resets. facingPlayer is never cleared afterwards.
    /// </summary>
    private void npcLogic()
    {
        if (!Globals.ending)
        {
            if (state == 0)
            {
                if (facingPlayer == false)
                {
                    if (npcInFront == null || npcInFront.tag == "Dead")
                    {
                        facingPlayer = true;
                        if (generator != null)
                        {
                            generator.frontNpc = this.gameObject;
                        }

                    }
                    else { rigidbody2D.velocity = new Vector2(Globals.speed * side * 10, 0); }
                }
                else
                {
                    if (player == null)
                    {
                        player = Globals.player;
                    }
                    rigidbody2D.velocity = new Vector2(Globals.speed * side * 10, 0);
                }
            }



        }
        else { rigidbody2D.velocity = Vector2.zero; }
    }

    /// <summary>
    /// A named method so that Invoke in gotHit can start the fade-out 3 seconds later.
    /// </summary>
    public void delayedProfileFadeOut()
    {
        this.StartCoroutine("profileFadeOut");
    }


    public void OnTriggerEnter2D(Collider2D coll)
    {

        // Reaching the stopper means the dash covered its 20 units without meeting an NPC's range.
        // The stopper is moved another 20 units ahead; for example, a player at x=50 facing -1
        // puts it at x=30. The range collider is switched off and queued inputs are dropped.
        if (isPlayer && coll.name == "stopper")
        {
            stopper.transform.position = new Vector3(transform.position.x, stopper.transform.position.y) + side * new Vector3(20, 0);

            rigidbody2D.velocity = Vector2.zero;
            rangeCollider.gameObject.SetActive(false);
            actionQueue.Clear();
            if (playerState != "dying")
            {
                playerState = "recoveringAfterMiss";
                duration = Time.time + .4f;
                StartCoroutine("Flash");

                // Spawns the hitText prefab from Resources and shows "MISSED" in black.
                TextMesh missedText = ((GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/hitText"))).GetComponent<TextMesh>();
                missedText.color = new Color(0, 0, 0);
                missedText.text = "MISSED";
            }

        }
        if (!isPlayer)//if this is a npc
        {
            // The player's range collider has reached this NPC, which counts as a hit. Disabling
            // this collider stops a second trigger. gotHit runs before state becomes 4, and gotHit
            // checks the player's state rather than this NPC's.
            if (coll.name == "Range" && player.playerState != "dying")
            {
                duration3 = Time.time + .35f;
                collider2D.enabled = false;
                Destroy(stopper);
                player.rangeCollider.gameObject.SetActive(false);
                gotHit();
                rigidbody2D.velocity = Vector2.zero;
                player.rigidbody2D.velocity = Vector2.zero;
                player.playerState = "recoveringAfterHit";
                state = 4;

                if (!Globals.soundMuted)
                {
                    // Random.Range with ints excludes the upper bound, so sound code 0 picks among
                    // hitSounds 0-3 and hitMarkerSounds 0-8. A code of -1 uses the first
                    // swing/impact set and any other code uses the second.
                    if (Globals.weapons[Globals.currentWeapon].soundCode == 0)
                    {
                        audio.clip = Globals.hitSounds[Random.Range(0, 4)];
                        audio.Play();
                        audio2.clip = Globals.hitMarkerSounds[Random.Range(0, 9)];
                        audio2.Play();
                    }
                    else
                    {
                        List<AudioClip> swings, impacts;
                        if (Globals.weapons[Globals.currentWeapon].soundCode == -1)
                        {
                            swings = Globals.swings[0];
                            impacts = Globals.impacts[0];
                        }
                        else
                        {
                            swings = Globals.swings[1];
                            impacts = Globals.impacts[1];
                        }
                        audio.clip = swings[Random.Range(0, swings.Count)];
                        audio.Play();
                        audio2.clip = impacts[Random.Range(0, impacts.Count)];
                        audio2.Play();
                    }
                }
            }
            else if (coll.name == "Player" && player.playerState != "running")
            {
                rigidbody2D.velocity = Vector2.zero;
                state = 4;
                hit();
            }
        }
    }

    /// <summary>
    /// The player branch starts a dash. It plays the attack, enables the range collider, places the
    /// stopper 20 units ahead, and resets the front NPC on the facing side to walk at normal speed.
    /// Velocity becomes side*100, so side -1 gives (-100, 0). The else branch runs for NPCs and
    /// also for a dying player.
    /// </summary>
    public void hit()
    {
        if (isPlayer && playerState != "dying")
        {
            duration3 = Time.time + .4f;
            anim.Play(Globals.getHitString(this));
            rangeCollider.gameObject.SetActive(true);
            stopper.transform.position = new Vector3(transform.position.x, stopper.transform.position.y) + side * new Vector3(20, 0);
            if (side == -1 && leftGenerator.frontNpc != null && leftGenerator.frontNpc.tag != "Dead")
            {
                CharacterController front = leftGenerator.frontNpc.GetComponent<CharacterController>();
                front.StopAllCoroutines();
                front.state = 0;
                front.npcAnimationSpeed = 1;
            }
            if (side == 1 && rightGenerator.frontNpc != null && rightGenerator.frontNpc.tag != "Dead")
            {
                CharacterController front = rightGenerator.frontNpc.GetComponent<CharacterController>();
                front.StopAllCoroutines();
                front.state = 0;
                front.npcAnimationSpeed = 1;
            }
            Globals.slowFactor = 1;
            npcAnimationSpeed = 1;
            anim.speed = 5;
            playerState = "running";
            state = 1;
            rigidbody2D.velocity = new Vector2(side, 0) * 100;
        }
        else
        {
            // The NPC's strike makes the player die. endingNpc keeps this NPC from being destroyed
            // when Globals.ending is set. Disabling the player's collider stops further triggers.
            player.playerState = "dying";
            endingNpc = true;
            Globals.lastGuy = this;
            state = 1;
            player.StopAllCoroutines();
            player.anim.speed = 1;
            npcAnimationSpeed = 3;
            anim.Play(Globals.getHitString(this));
            // The string overload passes this as the coroutine's argument.
            StartCoroutine("hitSucceeded",this);
            player.rigidbody2D.velocity = Vector2.zero;
            player.collider2D.enabled = false;
        }
    }


    public void gotHit()
    {
        // Kills count only while the player has not been struck, since state 4 is set in the
        // player's gotHit and in animHit.
        if (!isPlayer && player.state != 4)
        {
            gotHitAnimationName = player.gotHitAnimationName;
            state = 0;
            npcAnimationSpeed = 1;
            // Stops any slowdown or fade already running on this NPC before new coroutines start.
            StopAllCoroutines();
            // When a friend holds exactly the next score, that friend's picture is shown and faded
            // out after 3 seconds. For example, at currentScore 9, a friend with 10 is shown,
            // using the first friend filed under 10.
            if (Globals.friendScores.ContainsKey(Globals.currentScore + 1))
            {
                StartCoroutine("Flash");
                profilePicture.renderer.material.SetTexture(0, Globals.friendScores[Globals.currentScore + 1][0].profileTexture);
                StartCoroutine("profileFadeIn");
                Invoke("delayedProfileFadeOut", 3);
            }
            MenuAndGameStateManager.increaseScore();
            StartCoroutine("die");

        }
        else
        {
            // Player branch, reached from the NPC's hitSucceeded: pending inputs are dropped and
            // state 4 blocks further kills.
            actionQueue.Clear();
            anim.speed = 1;
            state = 4;

        }
    }
    /// <summary>
    /// On an NPC it plays hit sounds, then passes its side and got-hit animation to the player and
    /// calls player.gotHit. On the player it yields once and ends.
    /// </summary>
    private IEnumerator hitSucceeded(CharacterController enemy)
    {
        if (isPlayer)
        {
            yield return false;
        }
        else
        {
            if (!Globals.soundMuted)
            {
                audio.clip = Globals.hitSounds[Random.Range(0, 4)];
                audio.Play();
                audio2.clip = Globals.hitMarkerSounds[Random.Range(0, 9)];
                audio2.Play();
            }
            player.hitSide = this.side;
            player.gotHitAnimationName = gotHitAnimationName;
            player.gotHit();

        }
    }
    /// <summary>
    /// On the player, the animation is nearly frozen until Update's recoveringAfterHit branch
    /// restores it. On an NPC, only the first strike before the ending runs this block. It stops
    /// both generators and sets Globals.ending, which makes other NPCs destroy themselves. It then
    /// starts the flash, shake and slowdown, turns the player to face the NPC, and calls gameOver
    /// after 1 second.
    /// </summary>
    public void animHit()// event in anim clip
    {

        state = 2;
        if (isPlayer)//Player
        {
            anim.speed = .01f;
        }
        else// npc
        {
            if (!Globals.ending)
            {
                MenuAndGameStateManager.leftGen.SetActive(false);
                MenuAndGameStateManager.rightGen.SetActive(false);
                player.state = 4;
                Globals.ending = true;
                StopAllCoroutines();
                StartCoroutine("Flash");
                StartCoroutine("Shake");
                StartCoroutine("slowAndStopTime");
                player.playerState = "dying";

                player.anim.Play(gotHitAnimationName);
                // An NPC with side -1 faces left, so the player turns right toward it, and the
                // reverse.
                if (side == -1)
                {
                    player.turnRight();
                }
                else { player.turnLeft(); }
                Invoke("gameOver", 1);
            }
        }
    }
    public void gameOver()
    {
        MenuAndGameStateManager.gameOver();
    }

    /// <summary>
    /// A second animation event. The player goes back to standing and the weapon's idle animation
    /// unless the player is dying.
    /// </summary>
    public void animHitComplete()// event in anim clip
    {
        state = 0;
        if (isPlayer && playerState != "dying")
        {
            playerState = "standing";
            anim.speed = 1;
            anim.Play(Globals.weapons[Globals.currentWeapon].idleAnimation);
        }
    }

    private void turnLeft()
    {
        side = -1;
        this.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }
    private void turnRight()
    {
        side = 1;
        this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    /// <summary>
    /// The "Dead" tag lets the NPC behind step forward and keeps Update's ending cleanup from
    /// destroying this NPC early. The decay timer starts before the darkening, so the wait only
    /// covers whatever of the 3 seconds the darkening did not use. Every renderer copies sr1.
    /// </summary>
    private IEnumerator die()
    {
        MenuAndGameStateManager.gainCoin(2);
        tag = "Dead";
        generator.count--;
        state = -1;
        anim.Play(gotHitAnimationName);
        double decayTime = 3 + Time.time;
        // Exits only once the lerp reaches the dark colour, which needs a nonzero slowFactor.
        while (sr1.color != new Color(7f / 255, 13f / 255, 10f / 255))
        {
            yield return false;
            sr1.color = Color.Lerp(sr1.color, new Color(7f / 255, 13f / 255, 10f / 255), Time.deltaTime * Globals.slowFactor * 15);
            sr2.color = sr1.color;
            sr3.color = sr1.color;
            sr4.color = sr1.color;
            sr5.color = sr1.color;
            sr6.color = sr1.color;
            sr7.color = sr1.color;
            sr8.color = sr1.color;
            sr9.color = sr1.color;
            sr10.color = sr1.color;

        }

        while (decayTime > Time.time)
        {
            yield return false;

        }
        // Alpha falls at a rate of 5*slowFactor per second, and the object is destroyed once alpha
        // is at or below 0.2.
        while (sr1.color.a > .2f)
        {
            yield return false;
            sr1.color = Color.Lerp(sr1.color, new Color(sr1.color.r, sr1.color.g, sr1.color.b, 0), Time.deltaTime * Globals.slowFactor * 5);
            sr2.color = sr1.color;
            sr3.color = sr1.color;
            sr4.color = sr1.color;
            sr5.color = sr1.color;
            sr6.color = sr1.color;
            sr7.color = sr1.color;
            sr8.color = sr1.color;
            sr9.color = sr1.color;
            sr10.color = sr1.color;
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Restores normal time and cancels timeSlow. It then holds state 4 for 0.35 s before returning
    /// to state 0.
    /// </summary>
    private IEnumerator hitMissed()
    {
        actionQueue.Clear();
        Time.timeScale = 1;
        StopCoroutine("timeSlow");
        state = 4;
        float duration = Time.time + .35f;
        while (duration > Time.time)
        {
            yield return false;
        }
        anim.speed = 1;
        state = 0;
    }
    /// <summary>
    /// Time.time follows timeScale, so 0.07 s of game time at 0.4 lasts about 0.175 s of real time.
    /// </summary>
    private IEnumerator timeSlow()
    {
        Time.timeScale = .4f;
        float duration = Time.time + .07f;
        while (duration > Time.time)
        {
            yield return false;
        }
        Time.timeScale = 1;
    }
    /// <summary>
    /// Holds 0.1 for one second, then lowers it by deltaTime each frame, reaching 0 in about 0.1 s.
    /// For an NPC, updateAnimations applies the value; the player copies it into anim here because
    /// updateAnimations skips players.
    /// </summary>
    private IEnumerator slowAndStopTime()
    {
        npcAnimationSpeed = .1f;
        if (isPlayer)
        {
            anim.speed = npcAnimationSpeed;
        }
        double timer = Time.time + 1;
        while (timer > Time.time)
        {
            yield return false;
        }
        while (npcAnimationSpeed > 0)
        {
            npcAnimationSpeed -= Time.deltaTime;
            if (isPlayer)
            {
                anim.speed = npcAnimationSpeed;
            }
            yield return false;
        }
        npcAnimationSpeed = 0;
        if (isPlayer)
        {
            anim.speed = npcAnimationSpeed;
        }
    }

    /// <summary>
    /// Dividing by timeScale makes the shake last real time even while time is slowed. damper stays
    /// 1 for the first 75% and then falls to 0. For example, at 0.5 of a 0.55 s shake the
    /// percentage is 0.909, giving damper 1-(3.636-3) = 0.364. The original position is restored at
    /// the end.
    /// </summary>
    private IEnumerator Shake()
    {
        float elapsed = 0.0f;

        Vector3 originalCamPos = Camera.main.transform.position;

        while (elapsed < shakeDuration)
        {
            elapsed += Time.deltaTime / Time.timeScale;

            float percentComplete = elapsed / shakeDuration;
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0f, 1.0f);

            x = Random.value * 2.0f - 1.0f;
            y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }
        Camera.main.transform.position = originalCamPos;
    }
    /// <summary>
    /// An NPC flashes the player's flasher. Alpha is set to 1 and drops by deltaTime per frame, so
    /// it fades in about one second.
    /// </summary>
    private IEnumerator Flash()
    {
        if (!isPlayer)
        {
            player.flasher.color = new Color(player.flasher.color.r, player.flasher.color.g, player.flasher.color.b, 1);
            while (player.flasher.color.a > 0)
            {
                player.flasher.color = new Color(player.flasher.color.r, player.flasher.color.g, player.flasher.color.b, player.flasher.color.a - Time.deltaTime);
                yield return false;
            }
        }
        else
        {
            flasher.color = new Color(flasher.color.r, flasher.color.g, flasher.color.b, 1);
            while (flasher.color.a > 0)
            {
                flasher.color = new Color(flasher.color.r, flasher.color.g, flasher.color.b, flasher.color.a - Time.deltaTime);
                yield return false;
            }
        }
    }
    /// <summary>
    /// Lowers the camera by 30 units per second and shrinks the view by 25 per second until y drops
    /// below -2.
    /// </summary>
    private IEnumerator Zoom()
    {

        while (Camera.main.transform.position.y >= -2)
        {
            Camera.main.transform.position -= new Vector3(0, Time.deltaTime * 30, 0);
            Camera.main.orthographicSize -= Time.deltaTime * 25;
            yield return false;
        }
    }

    /// <summary>
    /// Alpha rises 2 per second, so 0 to 1 takes about 0.5 s. The picture material's _Color alpha
    /// follows the border.
    /// </summary>
    private IEnumerator profileFadeIn()
    {
        while (profileBorder.color.a < 1)
        {
            profileBorder.color = new Color(profileBorder.color.r, profileBorder.color.g, profileBorder.color.b,
                profileBorder.color.a + Time.deltaTime * 2);
            profilePicture.renderer.material.SetColor("_Color", new Color(1, 1, 1, profileBorder.color.a));

            yield return false;
        }

    }
    private IEnumerator profileFadeOut()
    {
        while (profileBorder.color.a > 0)
        {
            profileBorder.color = new Color(profileBorder.color.r, profileBorder.color.g, profileBorder.color.b,
                profileBorder.color.a - Time.deltaTime * 2);
            profilePicture.renderer.material.SetColor("_Color", new Color(1, 1, 1, profileBorder.color.a));
            yield return false;
        }
        // After fading out, the picture's local z is nudged by a random amount tied to side. For
        // example, side 1 gives a value between -0.11 and -0.06.
        profilePicture.transform.localPosition = profilePicture.transform.localPosition + new Vector3(0, 0, (Random.Range(-side * .1100002f + 0, -side * .1100002f + 0.05f)));


    }
}
