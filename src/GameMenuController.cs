/*
 * Shows an in-world menu while the player stands close in front of this object and the AngelLight
 * renderer is visible, then hands the chosen value to the MasterCube's GameWorldController. Update
 * opens and closes the menu from the player's direction and handles number-key shortcuts. OnGUI
 * draws the page that itsMenuStatus selects, and mouse clicks move between pages by changing that
 * same field. Values 0 to 40 are menu pages, 90 to 96 and 99 end the menu, and 101, set by
 * StartRunning, makes it end silently. The Start coroutine polls the status until it reaches 90 or
 * more, passes the status minus 90 (or -1 for 101) to ActionCommand, and then sends this object
 * away or destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMenuController : MonoBehaviour {
    /// <summary>
    /// Prefab spawned 0.2 units above this object once a value of 90 to 99 has been passed on.
    /// </summary>
    public GameObject itsAngelEffect;
    public GUIStyle itsMenuStyle;
    public GUIStyle itsPaleStyle;
    public GUIStyle itsHelpStyle;
    public GUIStyle itsButtonStyle;
    /// <summary>
    /// Each asset's text becomes one help page, in array order.
    /// </summary>
    public TextAsset[] itsHelpText;
    public AudioClip itsFwdSound;
    public AudioClip itsBwdSound;
    public float itsSoundVolume;
    /// <summary>
    /// Static and not serialized, so the pages are shared by every instance and survive this
    /// object's destruction; HelpSetup fills them.
    /// </summary>
    [System.NonSerialized]
    static string[] itsHelpString;
    /// <summary>
    /// Index of the last help page, and -1 until HelpSetup runs. Because OnGUI reruns HelpSetup
    /// whenever this is below 1, a set of zero or one pages is rebuilt on each visit.
    /// </summary>
    [System.NonSerialized]
    static int itsHelpBound = -1;
    /// <summary>
    /// Current help page. It is kept between visits unless HelpSetup runs again.
    /// </summary>
    [System.NonSerialized]
    static int itsHelpPage = 0;

    AudioSource itsAudio;
    AngelMotor itsAngelMotor;
    GameObject itsAngelLight;
    bool isMenuAvail;
    /// <summary>
    /// -1 before the menu first opens; 0, 10, 20, 30 and 40 are the pages drawn by OnGUI; 90 to 96
    /// and 99 are selections; 101 means the menu is cancelled.
    /// </summary>
    int itsMenuStatus;
    /// <summary>
    /// Read from PlayerPrefs each time the menu opens and used to unlock levels.
    /// </summary>
    int itsClearLevel;
    Matrix4x4 itsGuiMatrix;

    public virtual IEnumerator Start() {
        itsAudio = GetComponent<AudioSource>();
        itsAngelMotor = GetComponent<AngelMotor>();
        itsAngelLight = GameObject.Find("AngelLight");
        itsClearLevel = 0;
        isMenuAvail = false;
        // Default matrix, used until ChangeGuiMatrix replaces it.
        itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
        itsMenuStatus = -1;
        // Waits here until a key, a click or StartRunning pushes the status to 90 or above.
        while (itsMenuStatus < 90) {
            yield return new WaitForSeconds(0.1f);
        }
        if (itsMenuStatus == 101) {
            GameObject.Find("MasterCube").GetComponent<GameWorldController>().ActionCommand(-1);
            Destroy(gameObject);
        }
        else {
            // Passes the offset from 90, so 92 sends 2 and the farewell status 99 sends 9.
            GameObject.Find("MasterCube").GetComponent<GameWorldController>().ActionCommand(itsMenuStatus - 90);
            itsAngelMotor.GoAway();
            yield return new WaitForSeconds(0.05f);
            Instantiate(itsAngelEffect, transform.position + Vector3.up * 0.2f, transform.rotation);
        }
    }

    public virtual void Update() {
        // One direction vector drives both opening and closing of the menu.
        Vector2 itsPlayerVector = itsAngelMotor.GetPlayerDirection();
        // The close limits (2.1 units, 31°) are wider than the open limits (2 units, 30°), so a
        // player standing right at the edge does not make the menu flicker.
        if (isMenuAvail) {
            if (!itsAngelLight.GetComponent<Renderer>().isVisible)
                isMenuAvail = false;
            if (2.1f < itsPlayerVector.magnitude)
                isMenuAvail = false;
            if (31 < Vector2.Angle(itsPlayerVector, Vector2.up))
                isMenuAvail = false;
        }
        else if (itsAngelLight.GetComponent<Renderer>().isVisible)
            if (!(itsPlayerVector.magnitude >= 2) && !(Vector2.Angle(itsPlayerVector, Vector2.up) >= 30) && itsMenuStatus < 90) {
                isMenuAvail = true;
                itsMenuStatus = 0;
                itsClearLevel = PlayerPrefs.GetInt("ClearLevel", 0);
        }
        // Number keys, on the main row or the keypad, choose directly. Key n sets 90+n, and keys 2
        // to 6 need a clear level of at least n-1. For example, ClearLevel 2 allows keys 0 to 3.
        // Clearing isMenuAvail hides the GUI and blocks the later key checks in the same frame.
        if (isMenuAvail)
            if (Input.GetKeyDown("0") || Input.GetKeyDown("[0]")) {
                itsMenuStatus = 90;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
        if (isMenuAvail)
            if (Input.GetKeyDown("1") || Input.GetKeyDown("[1]")) {
                itsMenuStatus = 91;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
        if (isMenuAvail)
            if (Input.GetKeyDown("2") || Input.GetKeyDown("[2]"))
                if (1 <= itsClearLevel) {
                itsMenuStatus = 92;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
        if (isMenuAvail)
            if (Input.GetKeyDown("3") || Input.GetKeyDown("[3]"))
                if (2 <= itsClearLevel) {
                itsMenuStatus = 93;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
        if (isMenuAvail)
            if (Input.GetKeyDown("4") || Input.GetKeyDown("[4]"))
                if (3 <= itsClearLevel) {
                itsMenuStatus = 94;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
        if (isMenuAvail)
            if (Input.GetKeyDown("5") || Input.GetKeyDown("[5]"))
                if (4 <= itsClearLevel) {
                itsMenuStatus = 95;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
        if (isMenuAvail)
            if (Input.GetKeyDown("6") || Input.GetKeyDown("[6]"))
                if (5 <= itsClearLevel) {
                itsMenuStatus = 96;
                isMenuAvail = false;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
        }
    }

    public virtual void OnGUI() {
        if (isMenuAvail) {
            // The fixed coordinates below (an 800x600 window, rows in a group at 10,350) are laid
            // out in the space that this matrix defines.
            GUI.matrix = itsGuiMatrix;
            if (itsMenuStatus == 0) {
                // Each page uses five 40-unit rows, spaced 50 units apart, inside one group.
                GUI.BeginGroup(new Rect(10, 350, 780, 240));
                GUI.Label(new Rect(0, 0, 780, 40), "ちょっと遊んで行くかい？", itsMenuStyle);
                if (GUI.Button(new Rect(0, 50, 780, 40), "◆ はい。\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000（ゲーム開始）", itsMenuStyle)) {
                    itsMenuStatus = 10;
                    itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                }
                if (GUI.Button(new Rect(0, 100, 780, 40), "◆ 何をするのですか。\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000（ゲーム説明）", itsMenuStyle)) {
                    itsMenuStatus = 20;
                    itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                }
                if (GUI.Button(new Rect(0, 150, 780, 40), "◆ 詳しい事を知りたいです。\u3000\u3000\u3000\u3000\u3000（ゲーム解説）", itsMenuStyle)) {
                    // Help pages are loaded lazily, on the first visit to the help page.
                    if (itsHelpBound < 1)
                        HelpSetup();
                    itsMenuStatus = 30;
                    itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                }
                if (GUI.Button(new Rect(0, 200, 780, 40), "◆ 帰ります。\u3000\u3000\u3000\u3000\u3000\u3000\u3000（アプリケーション終了）", itsMenuStyle)) {
                    itsMenuStatus = 40;
                    itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                }
                GUI.EndGroup();
            }
            else if (itsMenuStatus == 10) {
                GUI.BeginGroup(new Rect(10, 350, 780, 240));
                GUI.Label(new Rect(0, 0, 780, 40), "レベルを選んでね。", itsMenuStyle);
                if (GUI.Button(new Rect(0, 50, 780, 40), "◆ Level-1 練習", itsMenuStyle)) {
                    itsMenuStatus = 91;
                    itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                }
                // Locked levels are drawn as pale labels in the same row, so the layout stays
                // fixed. Level 2 needs ClearLevel 1 and Level 3 needs ClearLevel 2, the same
                // thresholds as keys 2 and 3.
                if (0 < itsClearLevel) {
                    if (GUI.Button(new Rect(0, 100, 780, 40), "◆ Level-2 簡単", itsMenuStyle)) {
                        itsMenuStatus = 92;
                        itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                    }
                }
                else
                    GUI.Label(new Rect(0, 100, 780, 40), "◆ Level-2 簡単", itsPaleStyle);
                if (1 < itsClearLevel) {
                    if (GUI.Button(new Rect(0, 150, 780, 40), "◆ Level-3 困難", itsMenuStyle)) {
                        itsMenuStatus = 93;
                        itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                    }
                }
                else
                    GUI.Label(new Rect(0, 150, 780, 40), "◆ Level-3 困難", itsPaleStyle);
                if (GUI.Button(new Rect(0, 200, 780, 40), "◆ 戻る", itsMenuStyle)) {
                    itsMenuStatus = 0;
                    itsAudio.PlayOneShot(itsBwdSound, itsSoundVolume);
                }
                GUI.EndGroup();
            }
            else if (itsMenuStatus == 20) {
                GUI.BeginGroup(new Rect(10, 350, 780, 240));
                GUI.Label(new Rect(0, 0, 780, 40), "このフィールドに現れる小鬼たちを全て倒すんだ。", itsMenuStyle);
                GUI.Label(new Rect(0, 50, 780, 40), "小鬼はジャンプして頭を蹴れば倒せるから。", itsMenuStyle);
                GUI.Label(new Rect(0, 100, 780, 40), "逆に自分が頭を蹴られたら負けだからね。", itsMenuStyle);
                GUI.Label(new Rect(0, 150, 780, 40), "それだけの事だから簡単だと思うよ。", itsMenuStyle);
                if (GUI.Button(new Rect(0, 200, 780, 40), "◆ わかりました。", itsMenuStyle)) {
                    itsMenuStatus = 0;
                    itsAudio.PlayOneShot(itsBwdSound, itsSoundVolume);
                }
                GUI.EndGroup();
            }
            else if (itsMenuStatus == 30) {
                // The current page's text is passed as the window's text and drawn with
                // itsHelpStyle. HelpWindow adds the navigation buttons. Status 30 is only set
                // after HelpSetup has run, so the array is already filled.
                GUI.Window(0, new Rect(0, 0, 800, 600), theWindowId => HelpWindow(), itsHelpString[itsHelpPage], itsHelpStyle);
            }
            else if (itsMenuStatus == 40) {
                GUI.BeginGroup(new Rect(10, 350, 780, 240));
                GUI.Label(new Rect(0, 0, 780, 40), "本当に帰るのかい？", itsMenuStyle);
                if (GUI.Button(new Rect(0, 50, 780, 40), "◆ はい。", itsMenuStyle)) {
                    // 99 stops the Start loop, which then sends 9 to ActionCommand. The farewell
                    // page shows while the menu stays available.
                    itsMenuStatus = 99;
                    itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
                }
                if (GUI.Button(new Rect(0, 100, 780, 40), "◆ いいえ。", itsMenuStyle)) {
                    itsMenuStatus = 0;
                    itsAudio.PlayOneShot(itsBwdSound, itsSoundVolume);
                }
                // Blank labels fill the unused rows, so every page paints the same five-row block.
                GUI.Label(new Rect(0, 150, 780, 40), string.Empty, itsMenuStyle);
                GUI.Label(new Rect(0, 200, 780, 40), string.Empty, itsMenuStyle);
                GUI.EndGroup();
            }
            else if (itsMenuStatus == 99) {
                GUI.BeginGroup(new Rect(10, 350, 780, 240));
                GUI.Label(new Rect(0, 0, 780, 40), "また来てね。", itsMenuStyle);
                GUI.Label(new Rect(0, 50, 780, 40), string.Empty, itsMenuStyle);
                GUI.Label(new Rect(0, 100, 780, 40), string.Empty, itsMenuStyle);
                GUI.Label(new Rect(0, 150, 780, 40), string.Empty, itsMenuStyle);
                GUI.Label(new Rect(0, 200, 780, 40), string.Empty, itsMenuStyle);
                GUI.EndGroup();
            }
        }
    }

    void HelpSetup() {
        // The bound is the count minus 1, so three assets give pages 0 to 2.
        itsHelpBound = itsHelpText.Length - 1;
        // With no assets, a single fallback page is built and the bound is set to 0.
        if (itsHelpBound < 0) {
            itsHelpBound = 0;
            itsHelpString = new string[1];
            itsHelpString[0] = "Help text is not exist.";
        }
        else {
            itsHelpString = new string[itsHelpBound + 1];
            int i = 0;
            while (i <= itsHelpBound) {
                itsHelpString[i] = itsHelpText[i].text;
                i++;
            }
        }
        itsHelpPage = 0;
    }

    void HelpWindow() {
        // The buttons for the next and last page appear only before the last page, and those for
        // the previous and first page only after the first. For example, with bound 2, page 1
        // shows all four.
        if (itsHelpPage < itsHelpBound) {
            if (GUI.Button(new Rect(470, 550, 100, 40), "次へ", itsButtonStyle)) {
                itsHelpPage++;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
            }
            if (GUI.Button(new Rect(590, 550, 100, 40), "最後へ", itsButtonStyle)) {
                itsHelpPage = itsHelpBound;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
            }
        }
        if (0 < itsHelpPage) {
            if (GUI.Button(new Rect(230, 550, 100, 40), "前へ", itsButtonStyle)) {
                itsHelpPage--;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
            }
            if (GUI.Button(new Rect(110, 550, 100, 40), "最初へ", itsButtonStyle)) {
                itsHelpPage = 0;
                itsAudio.PlayOneShot(itsFwdSound, itsSoundVolume);
            }
        }
        // This returns to the main page but keeps itsHelpPage, so a later visit reopens at the
        // same page when more than one page exists.
        if (GUI.Button(new Rect(350, 550, 100, 40), "戻る", itsButtonStyle)) {
            itsMenuStatus = 0;
            itsAudio.PlayOneShot(itsBwdSound, itsSoundVolume);
        }
    }

    public virtual void StartRunning() {
        // This acts only before a selection. Status 101 ends the Start loop, which sends -1 and
        // destroys this object without the exit effect.
        if (itsMenuStatus < 90) {
            itsMenuStatus = 101;
            isMenuAvail = false;
        }
    }

    public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
        itsGuiMatrix = theGuiMatrix;
    }
}
