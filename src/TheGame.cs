/*
 * In a web-player build, checks whether the game runs from its expected host. A failed genuine
 * check reloads scene 0, and a mismatched source file name or URL turns on a banner. Update
 * toggles the banner, off for 25 seconds and then on for 9, and OnGUI draws it across the top of
 * the screen.
 */
using System;
using UnityEngine;

public class TheGame : MonoBehaviour {
    bool showPirateMsg;

    float pirateMsgTransitionDelay;
    bool pirateMsgOn = false;
    float pirateMsgOffTime = 25f;
    float pirateMsgOnTime = 9f;

    void Start() {
        pirateMsgTransitionDelay = pirateMsgOffTime;

        if (Application.isWebPlayer) {
            // stolen webplayer detection
            if (Application.genuineCheckAvailable && !Application.genuine) {
                Application.LoadLevel(0);
            }
            if (Application.srcValue != "webplayer.unity3d") {
                showPirateMsg = true;
            }
            // The comparison ignores case, so only letter case may differ from the expected
            // address.
            if (String.Compare(Application.absoluteURL, "http://www.zenvolio.example/daily_games/turing/webplayer.unity3d", true) != 0) {
                showPirateMsg = true;
            }
        }
    }

    void Update() {
        pirateMsgTransitionDelay -= Time.deltaTime;
        if (pirateMsgTransitionDelay <= 0) {
            // Starting off with a delay of 25, the banner first shows at 25 s, hides at 34 s and
            // shows again at 59 s.
            pirateMsgOn = !pirateMsgOn;

            if (pirateMsgOn) {
                pirateMsgTransitionDelay = pirateMsgOnTime;
            }
            else {
                pirateMsgTransitionDelay = pirateMsgOffTime;
            }
        }
    }

    void OnGUI() {
        if (showPirateMsg && pirateMsgOn) {
            GUI.Box(new Rect(20, 20, Screen.width - 40, 25), "RIPPED from ZenvoLio.example    >:(");
        }
    }
}
