/*
 * Build makes the scene in a fixed order: the angel with its menu, the runner with its chase
 * sequence and timer, the player with its camera, then the master cube. The master cube holds the
 * world controller, the score manager and the imp kinds. Child puts a named object under a parent
 * at a local position. Head and Kicker add small trigger spheres, which HeadSensor pairs by the
 * name "Kicker". Imp fills in an enemy prefab, and Sequence fills in a level prefab with its title
 * and enemy indexes.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part that a Unity scene and its prefabs do: creates the objects, attaches the scripts
/// and sets the inspector values that they read. The example and the tests build it the same way.
/// </summary>
public static class GameScene {

    public static void Build() {
        GameObject theAngel = StandIn.Prefab("Angel");
        GameMenuController theMenu = theAngel.AddComponent<GameMenuController>();
        theMenu.itsAngelEffect = StandIn.Prefab("AngelEffect");
        theMenu.itsMenuStyle = new GUIStyle();
        theMenu.itsPaleStyle = new GUIStyle();
        theMenu.itsHelpStyle = new GUIStyle();
        theMenu.itsButtonStyle = new GUIStyle();
        theMenu.itsHelpText = new[] { Text("Help1.txt"), Text("Help2.txt"), Text("Help3.txt") };
        theMenu.itsFwdSound = new AudioClip();
        theMenu.itsBwdSound = new AudioClip();
        theMenu.itsSoundVolume = 1;
        theAngel.AddComponent<AngelMotor>().itsMeetHeight = 1.2f;
        theAngel.AddComponent<AudioSource>();
        Child(theAngel, "AngelLight", Vector3.zero).AddComponent<Renderer>();
        Head(theAngel, 0.3f);

        // Speed 2.5 and no jump, and with a view distance of 1000 the player counts as in sight
        // from any point nearer than that.
        GameObject theRunner = Imp("Runner", 2.5f, 0, 0, 1000);
        // This replaces the "Enemy" tag that Imp set, so EnemyMotor.HeadSensorHit destroys this
        // one instead of knocking it down.
        theRunner.tag = "Runner";
        // Makes it flee its move target rather than walk to it.
        theRunner.GetComponent<EnemyMotor>().isAway = true;
        // No indexes are given here; the runner reaches the sequence as an object on the next
        // line.
        GameObject theSequenceR = Sequence<GameSequenceR>("追いかけっこ");
        theSequenceR.GetComponent<GameSequenceR>().itsEnemies = new[] { theRunner };
        GameObject theTimer = StandIn.Prefab("GameTimer");
        GameTimerAction theTimerAction = theTimer.AddComponent<GameTimerAction>();
        theTimerAction.itsTitleStyle = new GUIStyle();
        theTimerAction.itsTimerStyle = new GUIStyle();

        GameObject thePlayer = new GameObject("Player");
        thePlayer.tag = "Player";
        thePlayer.transform.position = new Vector3(0, 0.5f, -7);
        // The player is already in the scene, so each script added to it runs its Awake at once,
        // before the fields set on the lines after it.
        thePlayer.AddComponent<CharacterController>().height = 1;
        thePlayer.AddComponent<PlayersEquipments>();
        GamePlayerController thePlayerController = thePlayer.AddComponent<GamePlayerController>();
        thePlayerController.itsStarsEffect1 = StandIn.Prefab("StarsEffect1");
        thePlayerController.itsStarsEffect2 = StandIn.Prefab("StarsEffect2");
        thePlayerController.itsMaxSpeed = 3;
        thePlayerController.itsMaxJump = 5;
        thePlayerController.itsMaxRotation = 90;
        thePlayerController.itsMessageStyle = new GUIStyle();
        thePlayerController.itsInfoStyle = new GUIStyle();
        thePlayerController.itsDownStyle = new GUIStyle();
        thePlayer.AddComponent<GamePlayerPositionDisplay>().itsDisplayStyle = new GUIStyle();
        // With the player standing at y 0.5, its kicker sits at about 0.05, near the feet.
        Kicker(thePlayer);
        Head(thePlayer, 0.35f);
        // CameraKnocker takes the camera's local position in its Awake as the place every shake
        // returns to, so Child has to set (0, 1, -1.5) before the knocker is added.
        GameObject theCamera = Child(thePlayer, "Main Camera", new Vector3(0, 1, -1.5f));
        theCamera.tag = "MainCamera";
        theCamera.AddComponent<Camera>();
        theCamera.AddComponent<CameraKnocker>();

        GameObject theMasterCube = new GameObject("MasterCube");
        theMasterCube.transform.position = new Vector3(0, 0.5f, 30);
        GameWorldController theWorld = theMasterCube.AddComponent<GameWorldController>();
        theWorld.itsMenuController = theAngel;
        // The numbers are indexes into the imp kinds given to EnemiesCaster below, so each must be
        // under 5; Level-4 uses all five.
        theWorld.itsGameSequence = new[] {
            Sequence<GameSequence0>("Level-0", 0, 1),
            Sequence<GameSequence1>("Level-1 練習", 0, 1),
            Sequence<GameSequence2>("Level-2 簡単", 0, 1),
            Sequence<GameSequence3>("Level-3 困難", 1, 2),
            Sequence<GameSequence4>("Level-4", 0, 1, 2, 3, 4),
            Sequence<GameSequence5>("Level-5", 1, 2, 3, 4),
            Sequence<GameSequence6>("Level-6", 2, 3) };
        theWorld.itsGameSequenceR = theSequenceR;
        theWorld.itsGameTimer = theTimer;
        theWorld.itsVersionText = Text("Version.txt");
        theWorld.itsVersionStyle = new GUIStyle();
        theWorld.itsEndStyle = new GUIStyle();
        theWorld.itsMenuStyle = new GUIStyle();
        GameScoreManager theScoreManager = theMasterCube.AddComponent<GameScoreManager>();
        // Each chained pair shares one GUIStyle object, so a change to one style of a pair shows
        // in the other too.
        theScoreManager.itsHeaderStyle = theScoreManager.itsHeaderStyle2 = new GUIStyle();
        theScoreManager.itsScoreStyle = theScoreManager.itsScoreStyle2 = new GUIStyle();
        theScoreManager.itsTitleStyle = theScoreManager.itsTitleStyle2 = new GUIStyle();
        // The kinds of imp: speed, jump distance and angle, view distance.
        theMasterCube.AddComponent<EnemiesCaster>().itsEnemies = new[] {
            Imp("Imp", 2, 1.6f, 20, 12),
            Imp("Imp", 2.5f, 2, 20, 15),
            Imp("Imp", 3, 2.4f, 25, 20),
            Imp("Imp", 3.5f, 2.6f, 30, 25),
            Imp("Imp", 2, 1.6f, 45, 8) };
        theMasterCube.AddComponent<AudioSource>();
        theMasterCube.AddComponent<Renderer>();
    }

    /// <summary>
    /// Reads the file from the program's base directory; a missing file makes File.ReadAllText
    /// throw, and Build stops there.
    /// </summary>
    static TextAsset Text(string theFile) {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, theFile)));
    }

    // The parent is set first, so a prefab's child is out of the scene before its components come.
    static GameObject Child(GameObject theParent, string theName, Vector3 theLocalPosition) {
        GameObject theChild = new GameObject(theName);
        theChild.transform.parent = theParent.transform;
        theChild.transform.localPosition = theLocalPosition;
        return theChild;
    }

    static void Head(GameObject theBody, float theHeight) {
        GameObject theHead = Child(theBody, "Head", new Vector3(0, theHeight, 0));
        // GetComponent returns the SphereCollider added on the line before, the only one on the
        // head.
        theHead.AddComponent<SphereCollider>().isTrigger = true;
        theHead.GetComponent<SphereCollider>().radius = 0.25f;
        theHead.AddComponent<HeadSensor>();
    }

    static void Kicker(GameObject theBody) {
        // HeadSensor looks for the name "Kicker". The kicker and the head have the same body as
        // their parent, so a body's own kicker never counts as a hit on its own head.
        SphereCollider theKicker = Child(theBody, "Kicker", new Vector3(0, -0.45f, 0)).AddComponent<SphereCollider>();
        theKicker.isTrigger = true;
        theKicker.radius = 0.25f;
    }

    /// <summary>
    /// Every imp jumps at 5 units/s. EnemyMotor pulls it down at 10 units/s², so it stays in the
    /// air for about 1 s and rises about 1.25 above its standing height.
    /// </summary>
    static GameObject Imp(string theName, float theSpeed, float theJumpDistance, float theJumpAngle, float theViewDistance) {
        GameObject theImp = StandIn.Prefab(theName);
        theImp.tag = "Enemy";
        EnemyMotor theMotor = theImp.AddComponent<EnemyMotor>();
        theMotor.itsSpeed = theSpeed;
        theMotor.itsJump = 5;
        theImp.AddComponent<TargetViewer>().itsViewDistance = theViewDistance;
        GhostBehaviour theGhost = theImp.AddComponent<GhostBehaviour>();
        theGhost.itsJumpDistance = theJumpDistance;
        theGhost.itsJumpAngle = theJumpAngle;
        Head(theImp, 0.35f);
        Kicker(theImp);
        return theImp;
    }

    /// <summary>
    /// The prefab is named after the script type, for example "GameSequence3" for Level-3.
    /// </summary>
    static GameObject Sequence<T>(string theTitle, params int[] theEnemiesIndex) where T : MonoBehaviour, new() {
        GameObject theSequence = StandIn.Prefab(typeof(T).Name);
        T theScript = theSequence.AddComponent<T>();
        // GetField finds only a public field of that name. For a script without one, the ?. skips
        // the write, and the script gets no indexes.
        typeof(T).GetField("itsEnemiesIndex")?.SetValue(theScript, theEnemiesIndex);
        GameSequenceTitle theSequenceTitle = theSequence.AddComponent<GameSequenceTitle>();
        theSequenceTitle.itsTitleText = theTitle;
        theSequenceTitle.itsTitleStyle = new GUIStyle();
        return theSequence;
    }
}
