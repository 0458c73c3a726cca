/*
 * Integer codes for the Animator direction parameter, read and written in
 * Player_Script.resetObjects.
 */
using UnityEngine;

public static class PlayerMovementDirection {
    public static int CENTER_TO_LEFT = 1, LEFT_TO_CENTER = 2, CENTER_TO_RIGHT= 3, RIGHT_TO_CENTER = 4;
}
