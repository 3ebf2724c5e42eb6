/*
 * Builds one fighting level from plain GameObjects and wires each script's references, then steps
 * frames and plays animation clips by hand. Build owns the order: the camera comes first because
 * BuildPlayer hands its CameraFX to the controller. BuildHud reads the player's input components
 * and limbs. BuildHelpers reads the HUD's special buttons, and AddEnemy reads the shared blood
 * object and silent kill button. Once built, the public fields are the shared state that Program
 * drives. Run moves characters as walking clips would, Strike sends attack events and sweeps a
 * limb, and Centre turns a virtual button into a screen point that its own hit test accepts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds one level in code as its scene would hold it, with the fields set as the
/// inspector would, and plays what the clips would (root motion, limb swings, animation events).
/// </summary>
public class Level
{
    /// <summary>
    /// One frame of game time in seconds, so Run(60) advances one second; Program's Play(310) is
    /// about 5.2 seconds.
    /// </summary>
    public const float Step = 1f / 60f;

    /// <summary>
    /// Filled in by Build and its helpers, then read or driven by the host, for instance defeat and
    /// silentKillButton, which start inactive so that scripts can switch them on.
    /// </summary>
    public GameObject blood, camera, player, katana, bip, hud, specialButtons, silentKillButton, pointer, defeat, noob, ball, exitNotice;
    public CameraFX cameraFX;
    public Settings settings;
    public MyCharecterController controller;
    public Action action;
    public Animator playerAnim;
    public AnimationInteraktListner listener;
    public SpecialHitHandler special;
    public VirtualButtons virtualButtons;
    public SwipeDetector swipes;
    public X_Box360Controller gamepad;
    public ButtonBehavior left, right, block;
    public Transform head, core, leftFist, rightFist, leftFoot, rightFoot;
    public KatataBehavior katanaBehavior;
    public Slider healthSlider;
    public Text healthText;
    public SetControllerVisibility visibility;
    public UIInputChanger inputChanger;
    public Toggle swipeToggle, virtualToggle, xboxToggle;
    public PowerBall powerBall;
    public NoobSaibotRun noobButton;
    public NoobController noobController;
    public EreikiController ereiki;
    public Fader fader;
    public LevelCompleate exit;
    /// <summary>
    /// Filled by AddEnemy in call order, so index 0 is the first enemy added; Run walks this list
    /// every frame.
    /// </summary>
    public List<Foe> enemies = new List<Foe>();

    /// <summary>How a punch and a kick carry the limb forward, and a kick up to the body.</summary>
    public static readonly Vector3 Punch = new Vector3(0f, 0f, 0.8f), Kick = new Vector3(0f, 0.9f, 0.8f);

    /// <summary>
    /// One enemy with the parts that its scripts and the clips reach.
    /// </summary>
    public class Foe
    {
        /// <summary>
        /// The enemy's own object, a child of its wrapper; Run skips a Foe whose root no longer
        /// passes the engine's object test.
        /// </summary>
        public GameObject root;
        public Enemies enemy;
        public EnemyHP hp;
        public Animator anim;
        public AnimationInteraktListner listener;
        public RagdollHelper ragdoll;
        public GameObject canvas;
        public SilentKill silentKill;
        public Transform head, core, leftFist, rightFist, leftFoot, rightFoot;
    }

    /// <summary>
    /// The build steps depend on earlier ones, so their order can't change: BuildHud needs the
    /// player's components, BuildHelpers needs the HUD's PowerBall and NoobSaibotRun, and the
    /// enemies need blood and the silent kill button.
    /// </summary>
    public static Level Build()
    {
        Level l = new Level();
        l.camera = new GameObject("Main Camera") { tag = "MainCamera" };
        l.camera.transform.position = new Vector3(0f, 1.5f, -4f);
        l.camera.AddComponent<Camera>();
        l.cameraFX = l.camera.AddComponent<CameraFX>();

        l.BuildPlayer();
        l.BuildHud();
        l.BuildHelpers();
        l.blood = new GameObject("Blood");
        l.action.bloodPrefub = l.blood;
        // The player stands at the origin facing +x, so Adam at x 4 is met before Vincent at x 9.
        l.AddEnemy<AdamEnemyController>("Adam", 4f);
        l.AddEnemy<VincentEnemyController>("Vincent", 9f);

        // A trigger box at x 20 along the lane the player walks; its LevelCompleate shares the
        // HUD's Fader, so it must be built after BuildHud.
        GameObject exitGo = Child(null, "LevelExit", new Vector3(20f, 1f, 0f));
        exitGo.AddComponent<BoxCollider>().isTrigger = true;
        l.exit = exitGo.AddComponent<LevelCompleate>();
        l.exit.fader = l.fader;
        l.exit.particalFX = Inactive(Child(null, "ExitFX", Vector3.zero));
        l.exitNotice = Inactive(Child(l.hud, "LevelCompleteNotice", Vector3.zero));
        l.exit.notificator = l.exitNotice;
        return l;
    }

    /// <summary>
    /// A null parent leaves the object at the scene root, where the local position is the world
    /// position; the rotation is reset so a child takes its parent's facing.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    /// <summary>
    /// Returns the same object so that creation and switching off fit into one assignment.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The tag lets collision code tell a fist, foot or body apart. With body set, a kinematic
    /// Rigidbody is added so that code can move the collider while it still takes part in physics
    /// contacts.
    /// </summary>
    static Transform Limb(GameObject parent, string name, string tag, Vector3 localPosition, float radius, bool body)
    {
        GameObject go = Child(parent, name, localPosition);
        go.tag = tag;
        go.AddComponent<SphereCollider>().radius = radius;
        if (body) go.AddComponent<Rigidbody>().isKinematic = true;
        return go.transform;
    }

    /// <summary>
    /// Yaw 90 turns the player to face +x, so the forward steps in Run walk toward the enemies.
    /// </summary>
    void BuildPlayer()
    {
        player = new GameObject("KenJi") { tag = "KenJi" };
        player.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        CharacterController cc = player.AddComponent<CharacterController>();
        cc.center = new Vector3(0f, 1f, 0f);
        playerAnim = player.AddComponent<Animator>();
        // This only records the clip name as the current one; it doesn't animate anything.
        playerAnim.Play("Fight Stance 4");
        listener = player.AddComponent<AnimationInteraktListner>();
        special = player.AddComponent<SpecialHitHandler>();
        controller = player.AddComponent<MyCharecterController>();
        action = player.AddComponent<Action>();
        virtualButtons = player.AddComponent<VirtualButtons>();
        swipes = player.AddComponent<SwipeDetector>();
        gamepad = player.AddComponent<X_Box360Controller>();

        // Player limbs get no Rigidbody, unlike the enemy parts made by Part, so a RagdollHelper
        // on the player would find none of them.
        head = Limb(player, "Head", "Player", new Vector3(0f, 1.7f, 0.05f), 0.15f, false);
        core = Limb(player, "Core", "Body", new Vector3(0f, 1.2f, 0f), 0.25f, false);
        leftFist = Limb(player, "LeftFist", "Fist", new Vector3(-0.25f, 1.3f, 0.2f), 0.1f, false);
        rightFist = Limb(player, "RightFist", "Fist", new Vector3(0.25f, 1.3f, 0.2f), 0.1f, false);
        leftFoot = Limb(player, "LeftFoot", "Foot", new Vector3(-0.15f, 0.3f, 0.1f), 0.12f, false);
        rightFoot = Limb(player, "RightFoot", "Foot", new Vector3(0.15f, 0.3f, 0.1f), 0.12f, false);
        bip = Child(player, "Bip", new Vector3(0f, 1f, 0f));

        // The kinematic Rigidbody is what KatataBehavior.ReliseKatana flips to non-kinematic with
        // gravity when it drops the blade from the hand.
        katana = Child(player, "Katana", new Vector3(0.3f, 1.2f, -0.3f));
        katana.tag = "Katana";
        BoxCollider blade = katana.AddComponent<BoxCollider>();
        blade.size = new Vector3(0.05f, 0.05f, 0.5f);
        katana.AddComponent<Rigidbody>().isKinematic = true;
        katanaBehavior = katana.AddComponent<KatataBehavior>();

        // Run moves the player speed × Step = 2 / 60 ≈ 0.033 m a frame. If only the player moved,
        // closing from 4 m to 1.2 m from Adam would take about 84 frames.
        controller.speed = 2f;
        controller.jumpSpeed = 4f;
        controller.deathZone = 0.3f;
        controller.tiltWait = 0.2f;
        controller.objectWithAnimation = player;
        controller.player = cc;
        controller.cameraFX = cameraFX;
        // A clip with only a name; the audio component prints that name when played.
        controller.audioClipHit = new AudioClip { name = "PlayerHit" };

        action.maleeWeaponTrail = katana.AddComponent<MeleeWeaponTrail>();
        action.myCharController = controller;
        action.rightFistTransform = rightFist;
        action.leftFistTransform = leftFist;
        action.headTransform = head;
        action.leftLegTransform = leftFoot;
        action.rightLegTransform = rightFoot;
        action.bip = bip.transform;
        action.headSphereCollider = head.GetComponent<SphereCollider>();
        action.katanaCollider = blade;
        action.katana = katanaBehavior;

        cameraFX.forCamera = player.transform;
        // The camera follows the player's transform and aims at a point at chest height.
        cameraFX.look = Child(player, "CameraLook", new Vector3(0f, 1.2f, 0f)).transform;
    }

    /// <summary>
    /// viewportX is a fraction of the screen width and y is fixed at 0.1. The 100 by 100 pixel
    /// inset is offset from that point, using the same formula as GUITexture.HitTest and Centre, so
    /// a touch at Centre lands on this button.
    /// </summary>
    ButtonBehavior TouchButton(GameObject parent, string name, float viewportX)
    {
        GameObject go = Child(parent, name, new Vector3(viewportX, 0.1f, 0f));
        go.AddComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 100f, 100f);
        return go.AddComponent<ButtonBehavior>();
    }

    static T Control<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name, Vector3.zero).AddComponent<T>();
    }

    /// <summary>
    /// Must run after BuildPlayer: it hands HUD objects to virtualButtons, swipes, gamepad and
    /// controller, and gives the PowerBall the player's right fist.
    /// </summary>
    void BuildHud()
    {
        hud = new GameObject("HUD");
        GameObject gamePad = Child(hud, "GamePadVirtual", Vector3.zero);
        GameObject arrows = Child(hud, "ArrowsVirtual", Vector3.zero);
        GameObject standard = Child(hud, "StandartButtons", Vector3.zero);
        GameObject xbox = Child(hud, "XBox360Hint", Vector3.zero);
        // Left and Right go under ArrowsVirtual and Block under GamePadVirtual; these group
        // objects are the ones handed to SetControllerVisibility below.
        left = TouchButton(arrows, "Left", 0.05f);
        right = TouchButton(arrows, "Right", 0.15f);
        block = TouchButton(gamePad, "Block", 0.85f);
        virtualButtons.buttonLeft = left;
        virtualButtons.buttonRight = right;
        virtualButtons.buttonBlock = block;
        swipes.guiSwipe = Control<GUIText>(hud, "SwipeText");
        gamepad.gu = Control<GUIText>(hud, "PadText");
        controller.guiXspeed = Control<GUIText>(hud, "SpeedText");

        healthSlider = Control<Slider>(hud, "HealthSlider");
        healthSlider.maxValue = 100f;
        healthText = Control<Text>(hud, "HealthText");
        controller.healthSlider = healthSlider;
        controller.heathText = healthText;
        pointer = Child(hud, "Pointer", Vector3.zero);
        controller.pointer = pointer;
        defeat = Inactive(Child(hud, "YouLooser", Vector3.zero));
        controller.youLooserNotifi = defeat;

        GameObject menu = Child(hud, "SettingsMenu", Vector3.zero);
        swipeToggle = Control<Toggle>(menu, "SwipeToggle");
        virtualToggle = Control<Toggle>(menu, "VirtualToggle");
        xboxToggle = Control<Toggle>(menu, "XboxToggle");
        settings = menu.AddComponent<Settings>();
        settings.qualitySlider = Control<Slider>(menu, "QualitySlider");
        settings.qualitySlider.maxValue = 5f;
        settings.vibrationCheckBox = Control<Toggle>(menu, "VibrationToggle");
        // The three toggles are shared by UIInputChanger and SetControllerVisibility, so both see
        // the same scheme choice.
        inputChanger = menu.AddComponent<UIInputChanger>();
        inputChanger.swipes = swipeToggle;
        inputChanger.virtualButtons = virtualToggle;
        inputChanger.xBox360Controller = xboxToggle;

        GameObject schemes = Child(hud, "Schemes", Vector3.zero);
        schemes.tag = "SetControllerVisibility";
        visibility = schemes.AddComponent<SetControllerVisibility>();
        visibility.gamePadVirtual = gamePad;
        visibility.gameArrowsVirtual = arrows;
        visibility.standartButtons = standard;
        visibility.xBox360 = xbox;
        visibility.swipeDetector = swipes;
        visibility.x_Box360Controller = gamepad;
        visibility.virtualButtons = virtualButtons;
        visibility.swipeMenu = Child(menu, "SwipeMenu", Vector3.zero);
        visibility.virtualButtonsMenu = Child(menu, "VirtualButtonsMenu", Vector3.zero);
        visibility.xBox360ControllerMenu = Child(menu, "XboxMenu", Vector3.zero);
        visibility.swipeToggle = swipeToggle;
        visibility.virtualToggle = virtualToggle;
        visibility.xboxToggle = xboxToggle;
        controller.setControllerVisibility = visibility;

        specialButtons = Child(hud, "SpecialButtons", Vector3.zero);
        controller.btnsSpecial = specialButtons;
        // The Button and the PowerBall sit on one child object; Program reads that Button's
        // enabled flag to tell whether the energy ball button is back.
        powerBall = Control<Button>(specialButtons, "PowerBallButton").gameObject.AddComponent<PowerBall>();
        powerBall.gameObject.AddComponent<Image>();
        powerBall.playerHand = rightFist.gameObject;
        noobButton = Control<Button>(specialButtons, "NoobButton").gameObject.AddComponent<NoobSaibotRun>();
        noobButton.gameObject.AddComponent<Image>();
        noobButton.player = player;

        // One inactive button shared by every enemy's SilentKill, which gets it in AddEnemy, so it
        // must exist before any enemy is added.
        silentKillButton = Inactive(Child(hud, "SilentKillButton", Vector3.zero));
        silentKillButton.AddComponent<SkriptIt>();
        controller.silentKillBtn = silentKillButton;

        // A black Image on the Fader, shared by the player controller and the level exit.
        GameObject fade = Child(hud, "Fader", Vector3.zero);
        fader = fade.AddComponent<Fader>();
        fader.img = fade.AddComponent<Image>();
        fader.img.color = Color.black;
        controller.fader = fader;
    }

    /// <summary>
    /// Must run after BuildHud because it links noobButton and powerBall. Each helper object starts
    /// inactive and is handed to its button.
    /// </summary>
    void BuildHelpers()
    {
        noob = new GameObject("NoobSaibot");
        noob.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        noob.AddComponent<SphereCollider>().isTrigger = true;
        // This fetches the trigger sphere added on the line above and sets its radius.
        noob.GetComponent<SphereCollider>().radius = 1.5f;
        noob.AddComponent<Animator>();
        noobController = noob.AddComponent<NoobController>();
        noobController.legTransform = Child(noob, "Leg", new Vector3(0f, 0.8f, 0.6f)).transform;
        noobController.particleSmoke = Child(noob, "Smoke", Vector3.zero);
        noobController.button = noobButton;
        noobButton.noob = Inactive(noob);

        // No gravity, so the energy ball keeps its height while its script moves it.
        ball = new GameObject("EnergyBall") { tag = "EnergyHit" };
        ball.AddComponent<SphereCollider>().radius = 0.2f;
        ball.AddComponent<Rigidbody>().useGravity = false;
        ereiki = ball.AddComponent<EreikiController>();
        ereiki.speed = 6f;
        ereiki.aliveTime = 2f;
        ereiki.buttonPowerBall = powerBall;
        ereiki.playerCharController = controller;
        powerBall.ereiki = Inactive(ball);
    }

    /// <summary>
    /// An enemy of the given kind on the lane at x, facing left, with its wrapper, parts and canvas.
    /// </summary>
    public Foe AddEnemy<T>(string name, float x) where T : Enemies
    {
        // The wrapper stays at the origin and the enemy sits at x inside it. Yaw 270 faces −x,
        // toward the player.
        Foe f = new Foe();
        GameObject wrapper = new GameObject(name + "Wrapper") { tag = "EnemyWrapper" };
        f.root = Child(wrapper, name, new Vector3(x, 0f, 0f));
        f.root.tag = "Enemy";
        f.root.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        f.root.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        f.anim = f.root.AddComponent<Animator>();
        f.anim.Play("Fight StanceBrawer");
        f.enemy = f.root.AddComponent<T>();
        f.root.AddComponent<IgnoreCharacterController>();
        f.root.AddComponent<IgnoreCharacterControllers>();
        // The blood object comes from Build, so enemies can only be added after it exists.
        f.enemy.bloodPrefub = blood;
        f.enemy.waitHitTimer = 1.5f;
        // These components are read, not added, so they must already be on root once
        // AddComponent<T>() returns. GetComponent<EnemyEye>() is dereferenced immediately below.
        f.hp = f.root.GetComponent<EnemyHP>();
        f.listener = f.root.GetComponent<AnimationInteraktListner>();
        f.ragdoll = f.root.GetComponent<RagdollHelper>();
        f.root.GetComponent<EnemyEye>().eyesTransform = Child(f.root, "Eyes", new Vector3(0f, 1.6f, 0f)).transform;

        f.canvas = Child(f.root, "Canvas", new Vector3(0f, 2.2f, 0f));
        f.enemy.canvasGo = f.canvas;
        f.hp.healthSlider = Control<Slider>(f.canvas, "HealthSlider");
        // The clip names carry the enemy's name, so printed audio lines show which enemy cried
        // out.
        f.hp.audioClipHit = new AudioClip[] { new AudioClip { name = name + "Cry1" }, new AudioClip { name = name + "Cry2" } };
        f.hp.audioClipHit2 = new AudioClip { name = name + "Harm" };

        // BodyPart has only Head, Core and Leg, so each fist and foot is marked Leg. All six parts
        // get kinematic Rigidbodies, which a RagdollHelper's SetValues finds through
        // GetComponentsInChildren.
        f.head = Part(f.root, "Head", new Vector3(0f, 1.7f, 0.05f), 0.15f, BodyPart.Head);
        f.core = Part(f.root, "Core", new Vector3(0f, 1.2f, 0f), 0.25f, BodyPart.Core);
        f.leftFist = Part(f.root, "LeftFist", new Vector3(-0.25f, 1.3f, 0.2f), 0.1f, BodyPart.Leg);
        f.rightFist = Part(f.root, "RightFist", new Vector3(0.25f, 1.3f, 0.2f), 0.1f, BodyPart.Leg);
        f.leftFoot = Part(f.root, "LeftFoot", new Vector3(-0.15f, 0.3f, 0.1f), 0.12f, BodyPart.Leg);
        f.rightFoot = Part(f.root, "RightFoot", new Vector3(0.15f, 0.3f, 0.1f), 0.12f, BodyPart.Leg);

        // The offset is 1.5 m behind the enemy's facing. For Adam at x 4 facing −x, this trigger
        // sits at world (5.5, 1, 0).
        GameObject back = Child(f.root, "SilentKill", new Vector3(0f, 1f, -1.5f));
        back.AddComponent<BoxCollider>().isTrigger = true;
        back.AddComponent<Projector>();
        f.silentKill = back.AddComponent<SilentKill>();
        f.silentKill.anim = f.anim;
        f.silentKill.enemyGo = f.root;
        f.silentKill.uiButton = silentKillButton;
        f.enemy.silentKill = f.silentKill;
        enemies.Add(f);
        return f;
    }

    /// <summary>
    /// An enemy body collider: tagged Body, given a kinematic Rigidbody, and told which part it is
    /// through DamageDetector.
    /// </summary>
    static Transform Part(GameObject root, string name, Vector3 localPosition, float radius, BodyPart part)
    {
        Transform t = Limb(root, name, "Body", localPosition, radius, true);
        t.gameObject.AddComponent<DamageDetector>().bodyPart = part;
        return t;
    }

    /// <summary>
    /// Runs frames; before each, walking clips move the player and the enemies as root motion would.
    /// </summary>
    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // The player is moved through its CharacterController, and only while the controller
            // script is enabled and the Forward bool is set.
            if (player && controller.enabled && playerAnim.GetBool(KeyTags.Animator.Forward))
                controller.player.Move(player.transform.TransformDirection(Vector3.forward) * (controller.speed * Step));
            foreach (Foe f in enemies)
            {
                // An enemy walks only when it exists, its script and animator are enabled, and
                // PlayerNear is set.
                if (!f.root || !f.enemy.enabled || !f.anim.enabled || !f.anim.GetBool(KeyTags.Enemy.PlayerNear)) continue;
                // It steps 1.5 × Step = 0.025 m a frame by moving its transform directly, and
                // stops once DistanceToPlayer is at or under Values.interactDistance.
                if (f.anim.GetFloat(KeyTags.Enemy.DistanceToPlayer) > Values.interactDistance)
                    f.root.transform.position += f.root.transform.TransformDirection(Vector3.forward) * (1.5f * Step);
            }
            // Movement is applied before the frame runs, so that frame's scripts already see the
            // new positions.
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// Plays an attack clip as the engine would: the clip starts, its events open the hit window, the
    /// limb sweeps out by the given local offset over four frames, comes back and the window closes.
    /// </summary>
    public void Strike(Animator anim, string clip, Transform limb, Vector3 swing)
    {
        // A strike takes 8 frames: 2 before the hit window opens, 4 of swing, and 2 after it
        // closes. The event names must match methods on the animated object.
        anim.Play(clip);
        anim.gameObject.SendMessage("AnimationBegin");
        Run(2);
        anim.gameObject.SendMessage("AnimationInRightPosition");
        Vector3 rest = limb.localPosition;
        // The limb steps a quarter of the swing each frame. For Punch, the right fist's local z
        // goes 0.2, 0.4, 0.6, 0.8, 1.0, so contacts along the path are met.
        for (int i = 1; i <= 4; i++)
        {
            limb.localPosition = rest + swing * (i / 4f);
            Run(1);
        }
        // The limb is put back before AnimationEnd, so the next strike starts from the rest pose.
        limb.localPosition = rest;
        anim.gameObject.SendMessage("AnimationEnd");
        Run(2);
    }

    /// <summary>
    /// The screen point at the centre of a virtual button's texture.
    /// </summary>
    public static Vector2 Centre(ButtonBehavior button)
    {
        // This is the inset rectangle's centre at the button's viewport point. For Right at (0.15,
        // 0.1) on an 800 by 600 screen, it gives (120 + 50, 60 + 50) = (170, 110).
        Rect r = button.GetComponent<GUITexture>().pixelInset;
        Vector3 p = button.transform.position;
        return new Vector2(p.x * Screen.width + r.x + r.width / 2f, p.y * Screen.height + r.y + r.height / 2f);
    }
}
