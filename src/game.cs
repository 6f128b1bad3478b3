/*
 * Runs a level's countdown clock and its end-of-level screens using Unity's immediate-mode GUI.
 * Update counts timeLeft down while the game is not paused. When it hits zero, OutOfTime stops the
 * clock, hides the accel and brake objects and arms a delayed restart. NextLevel and levelcomp
 * also stop the clock and share the same delay mechanism, as does a PlayerPrefs "Outoftime" flag
 * that FixedUpdate reads and resets. OnGUI draws a fixed 2048x1536 layout scaled to the screen:
 * the clock and pause button during play, or a score panel with replay, home and link buttons once
 * time is up or the level is complete.
 */
using System;
using UnityEngine;

[Serializable]
public class game : MonoBehaviour
{
    private bool restartLevel;

    private bool nextLevel;

    private bool setTimer;

    /// <summary>
    /// Seconds accumulated since setTimer was armed; Update compares it against timerDelay.
    /// </summary>
    private float timer;

    /// <summary>
    /// With 0, the armed action fires on the first unpaused frame after arming.
    /// </summary>
    public float timerDelay;

    /// <summary>
    /// Nothing in this class sets it back to true; only a scene reload restores the initial value.
    /// </summary>
    private bool runTimer = true;

    /// <summary>
    /// Remaining seconds, set in the inspector; Update clamps it to 0 once it runs out.
    /// </summary>
    public float timeLeft;

    private int min;

    private int sec;

    public bool outOfTime;

    private bool crashed;

    private bool cargoLost;

    private GameObject carObject;

    [HideInInspector]
    public bool carParked;

    public bool connected;

    private bool help;

    public bool gameover;

    public AudioSource buttonclicksound;

    /// <summary>
    /// All Rects in OnGUI are written in this 2048x1536 reference space and scaled to the real
    /// screen.
    /// </summary>
    private float originalWidth = 2048f;

    private float originalHeight = 1536f;

    public GUIStyle pausebutton;

    public GUIStyle timestyle;

    public GUIStyle playagainbutton;

    public GUIStyle homebutton;

    public GUIStyle Helpstyle;

    public GUIStyle scorestyle;

    public GUIStyle ratebtn;

    public GUIStyle shareus;

    public GUIStyle moregamesbutton;

    public bool ispaused;

    public int x1;

    public int y1;

    public int x2;

    public int y2;

    public int x3;

    public int y3;

    public int x4;

    public int y4;

    public int x5;

    public int y5;

    public int x6;

    public int y6;

    public int x7;

    public int y7;

    public int x8;

    public int y8;

    private Vector3 scale;

    public GameObject accel;

    public GameObject brake;

    public GameObject brake2;

    public bool levelcomplete;

    public Texture2D bgtexture;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        ispaused = false;
        gameover = false;
        // Clears the time-out flag that OutOfTime sets, so each load starts unflagged;
        // "createbanner" goes to 1 here and to 2 on time-out or level completion.
        PlayerPrefs.SetInt("Outoftime2", 0);
        levelcomplete = false;
        PlayerPrefs.SetInt("createbanner", 1);
    }

    public virtual void Update()
    {
        if (!ispaused)
        {
            // Derived before the decrement, so the display trails by one frame; for example, 125.7
            // seconds gives min 2 and sec 5, shown as "02:05". Both values freeze while paused
            // because this block is skipped.
            min = (int)(timeLeft / 60);
            sec = (int)(timeLeft % 60);
            if(runTimer)
            {
                // OutOfTime runs only once because it clears runTimer.
                if(timeLeft <= 0)
                {
                    timeLeft = 0;
                    OutOfTime();
                }
                else
                {
                    timeLeft -= Time.deltaTime;
                }
            }
            if(setTimer)
            {
                // restartLevel is checked first, so it wins over nextLevel. If neither is set, as
                // after levelcomp or the FixedUpdate path, timer just resets and nothing loads.
                if(timer>=timerDelay)
                {
                    timer = 0;
                    if(restartLevel)
                    {
                        RestartLevel();
                    }
                    else
                    {
                        if(nextLevel)
                        {
                            LoadNewLevel();
                        }
                    }
                }
                else
                {
                    timer += Time.deltaTime;
                }
            }
        }
    }

    public virtual void OutOfTime()
    {
        // Sets the state OnGUI uses to draw the time-up panel and hide the HUD, and arms
        // restartLevel for the delayed reload.
        PlayerPrefs.SetInt("Outoftime2", 1);
        outOfTime = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
        gameover = true;
        // accel, brake and brake2 must be assigned in the inspector, or these calls throw.
        accel.SetActive(false);
        brake.SetActive(false);
        brake2.SetActive(false);
        PlayerPrefs.SetInt("createbanner", 2);
        PlayerPrefs.SetInt("runads", 1);
    }

    /// <summary>
    /// Unless restartLevel is already set, Update calls LoadNewLevel after timerDelay.
    /// </summary>
    public virtual void NextLevel()
    {
        nextLevel = true;
        setTimer = true;
        runTimer = false;
    }

    public virtual void RestartLevel()
    {
        // Sets the "Restart" flag in PlayerPrefs before reloading the current scene by its build
        // index.
        PlayerPrefs.SetInt("Restart", 1);
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void LoadNewLevel()
    {
        // Always loads build index 0, whatever the current level is.
        Application.LoadLevel(0);
    }

    public virtual void FixedUpdate()
    {
        // Polled every physics step and reset to 0 below, so it acts once per raise. It hides the
        // HUD through gameover but does not set outOfTime or restartLevel, so no score panel
        // appears and no reload is armed.
        if(PlayerPrefs.GetInt("Outoftime") == 1)
        {
            gameover = true;
            crashed = true;
            setTimer = true;
            runTimer = false;
            accel.SetActive(false);
            brake.SetActive(false);
            brake2.SetActive(false);
            PlayerPrefs.SetInt("Outoftime", 0);
        }
    }

    /// <summary>
    /// Sets levelcomplete, which OnGUI uses to draw the completion panel; it arms the timer without
    /// nextLevel, so nothing loads on its own.
    /// </summary>
    public virtual void levelcomp()
    {
        setTimer = true;
        runTimer = false;
        accel.SetActive(false);
        brake.SetActive(false);
        levelcomplete = true;
        brake2.SetActive(false);
        PlayerPrefs.SetInt("createbanner", 2);
        PlayerPrefs.SetInt("runads", 1);
    }

    public virtual void OnGUI()
    {
        // Escape loads scene 0 from any state, including while paused, and restores
        // Time.timeScale so the loaded scene does not start frozen.
        if(Input.GetKey(KeyCode.Escape))
        {
            Time.timeScale = 1;
            Application.LoadLevel(0);
        }
        // On a 1024x768 screen, for example, scale is 0.5 by 0.5, so the clock Rect at (1816, 15)
        // lands at (908, 7.5).
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        // The saved matrix is restored at the end so other OnGUI code is not scaled.
        Matrix4x4 oldMatrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        string txt = FormatTime();
        GUI.depth = -1;
        // The HUD shows only during active play.
        if (!gameover)
        {
            if (!levelcomplete)
            {
                GUI.Label(new Rect(1816, 15, 100, 100), txt, timestyle);
                // Setting Time.timeScale to 0 stops deltaTime-driven motion; pressing the button
                // again sets it back to 1.
                if (GUI.Button(new Rect(-3, 7, 165, 204), new GUIContent(""), pausebutton))
                {
                    if (ispaused)
                    {
                        ispaused = false;
                        Time.timeScale = 1;
                    }
                    else
                    {
                        ispaused = true;
                        Time.timeScale = 0;
                    }
                }
                if (ispaused)
                {
                    // This button is nearly full-layout and appears only while paused.
                    if (GUI.Button(new Rect(237, 245, 1683, 971), new GUIContent(""), Helpstyle))
                    {
                        help = !help;
                    }
                }
            }
        }
        // If both outOfTime and levelcomplete are set, both panels draw, with the completion panel
        // on top.
        if (outOfTime)
        {
            GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgtexture);
            GUI.Label(new Rect(originalWidth - 1177, originalHeight - 1315, 408, 278), "Times Up", scorestyle);
            GUI.Label(new Rect(originalWidth - 1725, originalHeight - 1094, 408, 278), "Current Score :", scorestyle);
            // PlayerPrefs.GetInt returns 0 for a missing key, so an unset score shows as 0.
            GUI.Label(new Rect(originalWidth - 626, originalHeight - 1094, 408, 278), "" + PlayerPrefs.GetInt("Scorex"), scorestyle);
            GUI.Label(new Rect(originalWidth - 626, originalHeight - 875, 408, 278), "" + PlayerPrefs.GetInt("Scoret"), scorestyle);
            GUI.Label(new Rect(originalWidth - 1725, originalHeight - 875, 408, 278), "Total Score :", scorestyle);
            if (GUI.Button(new Rect(originalWidth - 1591, originalHeight - 565, 238, 230), new GUIContent(""), playagainbutton))
            {
                // Does the same as RestartLevel, inline.
                PlayerPrefs.SetInt("Restart", 1);
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(originalWidth - 767, originalHeight - 567, 223, 239), new GUIContent(""), homebutton))
            {
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(originalWidth - 1226, originalHeight - 606, 333, 348), new GUIContent(""), moregamesbutton))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
            }
            if (GUI.Button(new Rect(1566, 1050, 426, 456), new GUIContent(""), ratebtn))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rategame");
            }
            if(GUI.Button(new Rect(14, 1281, 574, 223), new GUIContent(""), shareus))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rategame");
            }
        }
        if(levelcomplete)
        {
            GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgtexture);
            GUI.Label(new Rect(originalWidth - 1576, originalHeight - 1315, 408, 278), "Great Level Complete", scorestyle);
            GUI.Label(new Rect(originalWidth - 1725, originalHeight - 1094, 408, 278), "Current Score :", scorestyle);
            GUI.Label(new Rect(originalWidth - 626, originalHeight - 1094, 408, 278), "" + PlayerPrefs.GetInt("Scorex"), scorestyle);
            GUI.Label(new Rect(originalWidth - 626, originalHeight - 875, 408, 278), "" + PlayerPrefs.GetInt("Scoret"), scorestyle);
            GUI.Label(new Rect(originalWidth - 1725, originalHeight - 875, 408, 278), "Total Score :", scorestyle);
            
            if (GUI.Button(new Rect(originalWidth - 1591, originalHeight -565, 238, 230), new GUIContent(""), playagainbutton))
            {
                // Unlike the time-up panel's replay button, this reloads without setting the
                // "Restart" flag.
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(originalWidth - 767, originalHeight - 567, 223, 239), new GUIContent(""), homebutton))
            {
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(1566, 1050, 426, 456), new GUIContent(""), ratebtn))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rategame");
            }
            if (GUI.Button(new Rect(originalWidth - 1162, originalHeight - 556, 219, 230), new GUIContent(""), moregamesbutton))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
            }
            if(GUI.Button(new Rect(14, 1281, 574, 223), new GUIContent(""), shareus))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rategame");
            }
        }
        GUI.matrix = oldMatrix;
    }

    /// <summary>
    /// Pads both parts to two digits; for example, min 3 and sec 7 give "03:07". Minutes of 100 or
    /// more show three digits.
    /// </summary>
    public virtual string FormatTime()
    {
        string txt;
        if(min < 10)
        {
            txt = "0" + min + ":";
        }
        else
        {
            txt = min + ":";
        }
        if(sec < 10)
        {
            txt = txt + "0" + sec;
        }
        else {
            txt = txt + sec;
        }
        return txt;
    }

    public virtual void Main()
    {
    }
}
