/*
 * Turns touches on the two on-screen buttons into target positions for the player's left and right
 * pieces and the borders, set through Player_Script. It also sets each piece's Animator
 * "direction" to match. One finger on a button sends both pieces to that side; more than one
 * finger spreads them to their own sides. A first-run tutorial shows instructionObjects one at a
 * time, advanced by taps, by pieces reaching targets or by lifting all fingers.
 * hideAllInstructions ends the tutorial and saves that choice. Update does nothing in scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchManager_Script : MonoBehaviour {
    public GameObject leftObject;
    public GameObject rightObject;

    public GameObject leftButton;
    public GameObject rightButton;


    /// <summary>
    /// Tutorial panels in step order. Indices 0 to 4 are reached while the tutorial runs, so at
    /// least five entries are needed.
    /// </summary>
    public GameObject[] instructionObjects;
    /// <summary>
    /// Current tutorial step. It starts at 0 and only ever increases.
    /// </summary>
    int currentInstructionIndex;
    bool showInstruction;

    public Text dummyText; 


    /// <summary>
    /// A missing key counts as 1, so the tutorial shows until hideAllInstructions stores 0.
    /// </summary>
    void Start() {
        if (PlayerPrefs.GetInt("isInstructionOn", 1) == 1) {
            showInstruction = true;
            instructionObjects[0].SetActive(true);
        }
    }

    void Update() {
        if (Application.loadedLevel == 0)  //added for menu scene
            return;

        int noOfTouch = Input.touchCount;
        // resetObjects is called on every frame with no finger down. Tutorial step 3 finishes on
        // such a frame, hiding both buttons.
        if (noOfTouch == 0) {
            Player_Script.instance.resetObjects();
            if (showInstruction && currentInstructionIndex == 3) {
                leftButton.SetActive(false);
                rightButton.SetActive(false);
                instructionObjects[currentInstructionIndex].SetActive(false);
                currentInstructionIndex += 1;
                // Index 4 is not advanced further by Update or by touches; only
                // hideAllInstructions moves past it.
                instructionObjects[currentInstructionIndex].SetActive(true);
            }
        }
        // Each touch is handled on its own but receives the total count. A second finger anywhere
        // on screen therefore switches a button press to its two-finger meaning.
        for (int touch = 0; touch < noOfTouch; touch++) {
            Touch touchInput = Input.GetTouch(touch);
            touchActionPerformed(touchInput, noOfTouch);
        }

        // Steps 0 to 2 also advance when both pieces reach that step's targets, even if no
        // matching tap caused it.
        if (showInstruction) {
            if (currentInstructionIndex == 0) {
                // Casting to int truncates toward zero, so positions only need to share a
                // whole-number band. A target of -3.4 becomes -3 and matches any x from just above
                // -4 up to -3, while every x strictly between -1 and 1 becomes 0.
                if ((int)leftObject.transform.position.x == (int)Player_Script.instance.leftObjectXtremeLeft.x &&
                   (int)rightObject.transform.position.x == (int)Player_Script.instance.rightObjectXtremeLeft.x) {
                    instructionObjects[currentInstructionIndex].SetActive(false);
                    currentInstructionIndex += 1;
                    instructionObjects[currentInstructionIndex].SetActive(true);
                }
            } else if (currentInstructionIndex == 1) {
                if ((int)leftObject.transform.position.x == (int)Player_Script.instance.leftObjectXtremeRight.x &&
                    (int)rightObject.transform.position.x == (int)Player_Script.instance.rightObjectXtremeRight.x) {
                    instructionObjects[currentInstructionIndex].SetActive(false);
                    currentInstructionIndex += 1;
                    instructionObjects[currentInstructionIndex].SetActive(true);
                }
            } else if (currentInstructionIndex == 2) {
                if ((int)leftObject.transform.position.x == (int)Player_Script.instance.leftObjectLeftPosition.x &&
                  (int)rightObject.transform.position.x == (int)Player_Script.instance.RightObjectRightPosition.x) {
                    instructionObjects[currentInstructionIndex].SetActive(false);
                    currentInstructionIndex += 1;
                    instructionObjects[currentInstructionIndex].SetActive(true);
                }
            }
        }
    }

    //for testing on pc
    void checkForKeyPressed() {
        // Keyboard mirror of the touch paths, with priority left, then right, then up. Left and
        // Right match a one-finger press, Up matches the two-finger spread, and no key matches
        // lifting all fingers. Animator directions are not changed here.
        if (Input.GetKey(KeyCode.LeftArrow)) {
            Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeLeft);  //set targetposition of LEFT object to XtremeLeft
            Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeLeft);  //set targetposition of RIGHT object to XtremeLeft
            Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderLeftPosition);
            Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderLeftPosition);
            if (showInstruction && currentInstructionIndex == 0) {
                instructionObjects[currentInstructionIndex].SetActive(false);
                currentInstructionIndex += 1;
                instructionObjects[currentInstructionIndex].SetActive(true);
            }
        } else if (Input.GetKey(KeyCode.RightArrow)) {
            Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeRight);  //set targetposition of RIGHT object to XtremeRight
            Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeRight);
            Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderRightPosition);
            Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderRightPosition);
            if (showInstruction && currentInstructionIndex == 1) {
                instructionObjects[currentInstructionIndex].SetActive(false);
                currentInstructionIndex += 1;
                instructionObjects[currentInstructionIndex].SetActive(true);
            }
        } else if (Input.GetKey(KeyCode.UpArrow)) {

            Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.RightObjectRightPosition);
            Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectLeftPosition);
            Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderOriginalPosition);
            Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderOriginalPosition);
            if (showInstruction && currentInstructionIndex == 2) {
                instructionObjects[currentInstructionIndex].SetActive(false);
                currentInstructionIndex += 1;
                instructionObjects[currentInstructionIndex].SetActive(true);
            }
        } else {
            if (showInstruction && currentInstructionIndex == 3) {
                leftButton.SetActive(false);
                rightButton.SetActive(false);
                instructionObjects[currentInstructionIndex].SetActive(false);
                currentInstructionIndex += 1;
                instructionObjects[currentInstructionIndex].SetActive(true);
            }
            Player_Script.instance.resetObjects();
        }
    }

    /// <summary>
    /// touchCount is the total touches this frame, not the touches on this button. Two fingers on
    /// the same button also take the spread branch.
    /// </summary>
    void touchActionPerformed(Touch touch, int touchCount) {
        // Directions are read before any change, so every branch below decides from the state at
        // the start of this touch.
        int leftObjectDirection = leftObject.GetComponent<Animator>().GetInteger("direction");
        int rightObjectDirection = rightObject.GetComponent<Animator>().GetInteger("direction");

        RaycastHit hit;
        // Physics.Raycast tests 3D colliders only, so the buttons need 3D colliders for the ray
        // from Camera.main to hit them. Touches that hit nothing do nothing.
        Ray ray = Camera.main.ScreenPointToRay(touch.position);

        if (Physics.Raycast(ray, out hit) && hit.collider != null) {
            if (hit.collider.transform.CompareTag("LeftButton")) {
                // Every phase but Canceled acts, including Stationary and Ended, so a held finger
                // reapplies its targets each frame.
                if (touch.phase != TouchPhase.Canceled) {
                    Debug.Log("left button touch " + touchCount);
                    Debug.Log("touch count "+touchCount);
                    if (touchCount == 1) {
                         
                        Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeLeft);  //set targetposition of LEFT object to XtremeLeft
                        Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeLeft);  //set targetposition of RIGHT object to XtremeLeft
                        Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderLeftPosition);
                        Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderLeftPosition);

                        if (showInstruction && currentInstructionIndex == 0) {
                            instructionObjects[currentInstructionIndex].SetActive(false);
                            currentInstructionIndex += 1;
                            instructionObjects[currentInstructionIndex].SetActive(true);

                        }
                        // A piece whose direction is a to-center value or 0 starts CENTER_TO_LEFT,
                        // and one at CENTER_TO_RIGHT or 5 is set to 6. Any other value is left as
                        // it is.
                        if (leftObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || leftObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || leftObjectDirection == 0) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_LEFT);
                        } else if (leftObjectDirection == PlayerMovementDirection.CENTER_TO_RIGHT || leftObjectDirection == 5) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", 6);
                        }
                        if (rightObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || rightObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || rightObjectDirection == 0) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_LEFT);
                        } else if (rightObjectDirection == PlayerMovementDirection.CENTER_TO_RIGHT || rightObjectDirection == 5) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", 6);
                        }
                    } else {
                       
                        // A multi-finger press on the left button sets only the left piece's
                        // target, to its own left position, and returns both borders to their
                        // original positions. The right piece's target is not set here.
                        Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectLeftPosition);

                        // On a spread, step 2 advances on whichever button's touch is handled
                        // first.
                        if (showInstruction && currentInstructionIndex == 2) {
                            instructionObjects[currentInstructionIndex].SetActive(false);
                            currentInstructionIndex += 1;
                            instructionObjects[currentInstructionIndex].SetActive(true);
                        }

                        Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderOriginalPosition);
                        Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderOriginalPosition);


                        if (leftObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || leftObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || leftObjectDirection == 0) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_LEFT);
                        } else if (leftObjectDirection == PlayerMovementDirection.CENTER_TO_RIGHT || leftObjectDirection == 5) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", 6);
                        }
                        // Here the right piece gets the rightward directions, so the two animators
                        // split apart even though only the left piece's target changed.
                        if (rightObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || rightObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || rightObjectDirection == 0) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_RIGHT);
                        } else if (rightObjectDirection == PlayerMovementDirection.CENTER_TO_LEFT || rightObjectDirection == 6) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", 5);
                        }
                    }


                }
            } else if (hit.collider.transform.tag.Equals("RightButton")) {
                // Mirrors the left button. One finger sends both pieces to their extreme-right
                // targets and advances step 1; more fingers set only the right piece's target.
                if (touch.phase != TouchPhase.Canceled) {
                    if (touchCount == 1) {
                        Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeRight);  //set targetposition of RIGHT object to XtremeRight


                        Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeRight);
                        Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderRightPosition);
                        Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderRightPosition);
                        if (showInstruction && currentInstructionIndex == 1) {
                            instructionObjects[currentInstructionIndex].SetActive(false);
                            currentInstructionIndex += 1;
                            instructionObjects[currentInstructionIndex].SetActive(true);
                        }

                        // Same pattern with the sides swapped: a to-center value or 0 becomes
                        // CENTER_TO_RIGHT, and CENTER_TO_LEFT or 6 becomes 5.
                        if (leftObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || leftObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || leftObjectDirection == 0) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_RIGHT);
                        } else if (leftObjectDirection == PlayerMovementDirection.CENTER_TO_LEFT || leftObjectDirection == 6) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", 5);
                        }
                        if (rightObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || rightObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || rightObjectDirection == 0) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_RIGHT);
                        } else if (rightObjectDirection == PlayerMovementDirection.CENTER_TO_LEFT || rightObjectDirection == 6) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", 5);
                        }

                    } else {

                        Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.RightObjectRightPosition);
                        if (showInstruction && currentInstructionIndex == 2) {
                            instructionObjects[currentInstructionIndex].SetActive(false);
                            currentInstructionIndex += 1;
                            instructionObjects[currentInstructionIndex].SetActive(true);
                        }
                        Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderOriginalPosition);
                        Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderOriginalPosition);

                        // These animator updates match the left button's multi-finger branch, so
                        // either finger of a spread sets both pieces moving apart.
                        if (leftObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || leftObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || leftObjectDirection == 0) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_LEFT);
                        } else if (leftObjectDirection == PlayerMovementDirection.CENTER_TO_RIGHT || leftObjectDirection == 5) {
                            leftObject.GetComponent<Animator>().SetInteger("direction", 6);
                        }
                        if (rightObjectDirection == PlayerMovementDirection.LEFT_TO_CENTER || rightObjectDirection == PlayerMovementDirection.RIGHT_TO_CENTER || rightObjectDirection == 0) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", PlayerMovementDirection.CENTER_TO_RIGHT);
                        } else if (rightObjectDirection == PlayerMovementDirection.CENTER_TO_LEFT || rightObjectDirection == 6) {
                            rightObject.GetComponent<Animator>().SetInteger("direction", 5);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the current panel and turns the tutorial off for this and later sessions through
    /// PlayerPrefs. currentInstructionIndex must still be a valid index into instructionObjects
    /// when this is called. The buttons are shown again because step 3 hides them.
    /// </summary>
    public void hideAllInstructions() {
        PlayerPrefs.SetInt("isInstructionOn", 0);
        showInstruction = false;
        instructionObjects[currentInstructionIndex].SetActive(false);
        currentInstructionIndex += 1;

        leftButton.SetActive(true);
        rightButton.SetActive(true);
    }
}
