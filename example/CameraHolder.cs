using UnityEngine;

// Holds the GameScene camera at x 0 and at the height of the piece it rises with.
public class CameraHolder : MonoBehaviour {
    public Transform piece;

    void Update() {
        transform.position = new Vector3(0, piece.position.y, 0);
    }
}
