/*
 * Builds scene objects and steps the engine in fixed frames of 0.02 s, with Press, Run and the
 * trigger helpers standing in for input and physics events. The constructor resets Engine so that
 * each test begins from an empty world. That state is static and shared, so parallel runs are
 * turned off for the whole assembly. Player assembles the player object with every reference and
 * tuning value the scripts read, so tests can reach its parts directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world and plays the engine's part through Engine.
public abstract class World
{
    /// <summary>
    /// This runs before each derived constructor, so objects a test class builds in its own
    /// constructor land in the reset world.
    /// </summary>
    protected World() { Engine.Reset(); }

    protected static void Frame() => Engine.Frame(0.02f);

    protected static void Run(float seconds)
    {
        // The frame count is seconds over 0.02, rounded so float error does not drop a frame:
        // Run(1.2f) runs 60 frames and Run(0.4f) runs 20.
        for (int i = 0; i < Mathf.Round(seconds / 0.02f); i++) Frame();
    }

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        // The frame after the press is the one in which the scripts handle the key, so a single
        // Press both presses and processes it.
        Frame();
    }

    protected static GameObject Obj(string name, Vector3 at = default, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before localPosition, so at is taken relative to the parent rather
        // than the world.
        o.transform.parent = parent;
        o.transform.localPosition = at;
        return o;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component, new() =>
        Obj(name, default, parent).AddComponent<T>();

    protected static BoxCollider Box(string name, Vector3 at, Vector3 size, string tag = "Untagged", Transform parent = null)
    {
        GameObject o = Obj(name, at, parent);
        o.tag = tag;
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>
    /// A flat slab of 100 by 100 whose top face sits at y -0.5.
    /// </summary>
    protected static BoxCollider Ground() => Box("Ground", new Vector3(0, -1, 0), new Vector3(100, 1, 100));

    // Prefabs stay out of the scene.
    protected static GameObject Prefab(string name)
    {
        GameObject holder = Obj("Prefabs");
        // Deactivating the holder before adding children keeps every prefab inactive in the
        // hierarchy, so none of its scripts run in the scene.
        holder.SetActive(false);
        return Obj(name, default, holder.transform);
    }

    /// <summary>
    /// These call the handlers by message instead of waiting for physics, so a test controls
    /// exactly which collider touches which trigger, and when.
    /// </summary>
    protected static void Enter(Component trigger, Component other) => trigger.gameObject.SendMessage("OnTriggerEnter", other);
    protected static void Exit(Component trigger, Component other) => trigger.gameObject.SendMessage("OnTriggerExit", other);
    /// <summary>
    /// Touch passes a Collision that carries only the other collider.
    /// </summary>
    protected static void Touch(Component obj, Collider other, bool enter) =>
        obj.gameObject.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision { collider = other });

    /// <summary>
    /// The range is inclusive and spans 0.01 on either side unless within widens it.
    /// </summary>
    protected static void Near(float expected, float actual, float within = 0.01f) =>
        Assert.InRange(actual, expected - within, expected + within);

    /// <summary>
    /// Vectors count as near only when their distance is strictly under 0.01.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f);

    // The player prefab as the scenes hold it.
    protected class Player
    {
        public GameObject root;
        public PlayerScript script;
        public PlayerHealthScript health;
        public CameraController look;
        public Rigidbody body;
        public Animator anim;
        public BoxCollider collider, hip;
        /// <summary>
        /// The vignette is added to the health volume's profile below and kept here, so tests can
        /// read its values directly.
        /// </summary>
        public Vignette vignette = new Vignette();

        public Player(Vector3 at = default)
        {
            root = Obj("Player", at);
            root.tag = "Player";
            root.layer = 3;
            collider = root.AddComponent<BoxCollider>();
            collider.size = new Vector3(0.8f, 1.8f, 0.8f);
            script = root.AddComponent<PlayerScript>();
            health = root.AddComponent<PlayerHealthScript>();
            // body and anim are the very components the scripts hold, so assertions on them read
            // the scripts' own state.
            body = script.rig = root.AddComponent<Rigidbody>();
            script.constForce = root.AddComponent<ConstantForce>();
            anim = script.anim = health.anim = root.AddComponent<Animator>();
            Transform t = root.transform;
            // The hip collider sits under Model and Armature with the PlayerHip tag; the tutorial
            // triggers are entered with it.
            hip = Box("Hips", default, new Vector3(1, 1, 1), "PlayerHip", Obj("Armature", default, Obj("Model", default, t).transform).transform);

            GameObject cam = Obj("Camera", new Vector3(0, 1.6f, 0), t);
            script.myCam = cam.AddComponent<Camera>();
            look = cam.AddComponent<CameraController>();
            look.head = Obj("Head", new Vector3(0, 1.6f, 0), t).transform;
            // swordGuide and swordStartPos begin at the same local point under the camera.
            look.swordGuide = Obj("SwordGuide", new Vector3(0.3f, -0.3f, 0.5f), cam.transform);
            look.swordStartPos = Obj("SwordStart", new Vector3(0.3f, -0.3f, 0.5f), cam.transform);
            look.camSensSlider = Add<Slider>("SensSlider", t);
            look.maxSens = 10;
            look.maxy = 80;
            look.miny = -80;
            look.swordHeightAddition = 0.5f;

            MusicManager music = Obj("BackroundMusic", default, t).AddComponent<MusicManager>();
            music.songs = new[] { music.gameObject.AddComponent<AudioSource>(), music.gameObject.AddComponent<AudioSource>() };
            // The detectors sit one unit to the left and right of the root.
            script.wallDetectors = new[] { Obj("LeftDetector", new Vector3(-1, 0, 0), t).transform, Obj("RightDetector", new Vector3(1, 0, 0), t).transform };
            script.swordTarget = Obj("SwordTarget", new Vector3(0.5f, -0.3f, 0.5f), cam.transform).transform;
            script.startSwing = Obj("StartSwing", new Vector3(0.5f, -0.3f, 0.5f), cam.transform).transform;
            script.endSwing = Obj("EndSwing", new Vector3(-0.5f, -0.3f, 0.5f), cam.transform).transform;
            script.swordSound = root.AddComponent<AudioSource>();
            script.swordHitSound = root.AddComponent<AudioSource>();

            script.gravDispContainer = new GameObject("GravDisplay", typeof(RectTransform));
            script.pauseMenu = Obj("PauseMenu", default, t);
            // The pause menu starts hidden, so the first Escape opens it.
            script.pauseMenu.SetActive(false);
            script.gravCD = Add<Slider>("GravCooldown", t);
            script.volSlider = Add<Slider>("VolumeSlider", t);
            // maxValue 10 is the scale behind a slider value of 7 becoming a volume of 0.7.
            script.volSlider.maxValue = 10;
            script.interactText = Add<TextMeshProUGUI>("InteractText", t);
            script.tutorialText = Add<TextMeshProUGUI>("TutorialText", t);
            script.continueText = Add<TextMeshProUGUI>("ContinueText", t);
            script.tutorialContainer = Obj("TutorialContainer", default, t);
            health.healthVol = Add<Volume>("HealthVolume", t);
            health.healthVol.profile = new VolumeProfile();
            health.healthVol.profile.components.Add(vignette);
            health.damageSound = root.AddComponent<AudioSource>();

            // These are the figures the tests assert against, such as walk 5, sprint 10 and a
            // speed cap of 12.
            script.walkSpeed = 5;
            script.sprintSpeed = 10;
            script.slideSpeedBoost = 1.5f;
            script.maxSpeed = 12;
            script.jumpForce = 300;
            script.normalFOV = 60;
            script.sprintFOV = 80;
            script.transistionSpeed = 1;
            script.camTransistion = 1;
            // The mask has only bit 8 set, matching walls placed on layer 8.
            script.wallLayer = 1 << 8;
            script.flipCooldown = 2;
            script.swordDamage = 50;
            script.attackRange = 10;
            script.swingSpeed = 0.5f;
            health.maxHP = 100;
            health.regenCooldown = 5;
            health.smoothChangeRate = 0.5f;
        }
    }
}
