/*
 * When a player piece tagged Left_Object or Right_Object enters this trigger, the script picks a
 * random colour scheme and stores it on HurdleManager_Script. It then recolours the camera
 * background, re-skins every active hurdle to match and speeds the player up. Collection is
 * one-shot per enable: OnEnable sets isCollectionAllowed, and the first handled hit clears it. In
 * scenes other than 0 a speed-up label shows for one second and the gameplay player speeds up; in
 * scene 0 the menu player speeds up instead.
 */
using UnityEngine;

public class SpeedLine_Script : MonoBehaviour {
    /// <summary>
    /// Shown on a handled hit outside scene 0 and hidden again by setSpeedupDeActive, so it must be
    /// assigned in those scenes.
    /// </summary>
    public GameObject speedupText;
    public bool isCollectionAllowed;

    void Start() {
    }

    /// <summary>
    /// Re-arms the trigger each time the component is enabled, so the same line can be collected
    /// again after being re-enabled.
    /// </summary>
    void OnEnable() {
        isCollectionAllowed = true;
    }

    void OnTriggerEnter2D(Collider2D colliderInfo) {
        // The flag blocks collection in every scene; game over only in scene 1.
        if (!isCollectionAllowed || (Application.loadedLevel == 1 && Player_Script.instance.isGameOver))
            return;
        if (colliderInfo.CompareTag("Left_Object") || colliderInfo.CompareTag("Right_Object")) {
            // Random.Range with int arguments excludes the upper bound, so this yields 0, 1 or 2
            // with equal odds. The new scheme can equal the current one, and then the same sprites
            // are simply reassigned.
            int random = Random.Range(0, 3);
            if (random == 0)
                HurdleManager_Script.instance.colorScheme = HurdleManager_Script.ColorScheme.BLACK;
            else if (random == 1)
                HurdleManager_Script.instance.colorScheme = HurdleManager_Script.ColorScheme.CYAN;
            else
                HurdleManager_Script.instance.colorScheme = HurdleManager_Script.ColorScheme.YELLOW;
            // Switching on the stored scheme, not the local number, keeps the background and the
            // hurdle loop in step with whatever colorScheme other scripts read.
            switch (HurdleManager_Script.instance.colorScheme) {
                case HurdleManager_Script.ColorScheme.BLACK:
                    HurdleManager_Script.instance.camera.camera.backgroundColor = HurdleManager_Script.instance.blackBackground;
                    break;
                case HurdleManager_Script.ColorScheme.CYAN:
                    HurdleManager_Script.instance.camera.camera.backgroundColor = HurdleManager_Script.instance.cyanBackground;
                    break;
                case HurdleManager_Script.ColorScheme.YELLOW:
                    HurdleManager_Script.instance.camera.camera.backgroundColor = HurdleManager_Script.instance.yellowBackground;
                    break;
            }

            // FindGameObjectsWithTag returns only active objects, so hurdles that are inactive or
            // created later are not touched here.
            GameObject[] hurdleObjects = GameObject.FindGameObjectsWithTag("Hurdle");
            foreach (GameObject hurdleObject in hurdleObjects) {
                // Names must match exactly, including the "(Clone)" suffix Unity adds to
                // instantiated copies. A hurdle with any other name keeps its sprite. Each matched
                // object needs a SpriteRenderer, or the sprite assignment throws.
                if (hurdleObject.name.Equals("Hurdle_1(Clone)")) {
                    switch (HurdleManager_Script.instance.colorScheme) {
                        case HurdleManager_Script.ColorScheme.BLACK:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.blackHurdle1;
                            break;
                        case HurdleManager_Script.ColorScheme.CYAN:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.cyanHurdle1;
                            break;
                        case HurdleManager_Script.ColorScheme.YELLOW:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.yellowHurdle1;
                            break;
                    }
                } else if (hurdleObject.name.Equals("Hurdle_2(Clone)")) {
                    switch (HurdleManager_Script.instance.colorScheme) {
                        case HurdleManager_Script.ColorScheme.BLACK:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.blackHurdle2;
                            break;
                        case HurdleManager_Script.ColorScheme.CYAN:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.cyanHurdle2;
                            break;
                        case HurdleManager_Script.ColorScheme.YELLOW:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.yellowHurdle2;
                            break;
                    }
                } else if (hurdleObject.name.Equals("Triangle_Big_Left(Clone)")) {
                    switch (HurdleManager_Script.instance.colorScheme) {
                        case HurdleManager_Script.ColorScheme.BLACK:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.blackTriangleBigLeft;
                            break;
                        case HurdleManager_Script.ColorScheme.CYAN:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.cyanTriangleBigLeft;
                            break;
                        case HurdleManager_Script.ColorScheme.YELLOW:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.yellowTriangleBigLeft;
                            break;
                    }
                } else if (hurdleObject.name.Equals("Triangle_Big_Right(Clone)")) {
                    switch (HurdleManager_Script.instance.colorScheme) {
                        case HurdleManager_Script.ColorScheme.BLACK:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.blackTirangleBigRight;
                            break;
                        case HurdleManager_Script.ColorScheme.CYAN:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.cyanTirangleBigRight;
                            break;
                        case HurdleManager_Script.ColorScheme.YELLOW:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.yellowTirangleBigRight;
                            break;
                    }
                } else if (hurdleObject.name.Equals("Triangle_Small(Clone)")) {
                    switch (HurdleManager_Script.instance.colorScheme) {
                        case HurdleManager_Script.ColorScheme.BLACK:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.blackTriangleSmall;
                            break;
                        case HurdleManager_Script.ColorScheme.CYAN:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.cyanTriangleSmall;
                            break;
                        case HurdleManager_Script.ColorScheme.YELLOW:
                            hurdleObject.GetComponent<SpriteRenderer>().sprite = HurdleManager_Script.instance.yellowTriangleSmall;
                            break;
                    }
                }
            }


            // Cleared once handled, so a second piece entering the same line does nothing until
            // the object is enabled again.
            isCollectionAllowed = false;
            // Application.loadedLevel is the build index of the loaded scene. Scene 0 uses the
            // menu player; every other scene uses the gameplay player and the label.
            if (Application.loadedLevel != 0) {
                speedupText.SetActive(true);
                // Invoke looks the method up by its string name, so renaming setSpeedupDeActive
                // stops the hide without a compile error. The one-second delay is in scaled game
                // time.
                Invoke("setSpeedupDeActive", 1f);
                Player_Script.instance.increaseSpeed();
            } else
                MainMenuPlayerScript.instance.increaseSpeed();

        }
    }

    void setSpeedupDeActive() {
        speedupText.SetActive(false);
    }
}
