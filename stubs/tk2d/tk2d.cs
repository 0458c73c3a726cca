// Stand-in for 2D Toolkit (tk2d): its camera, whose `camera` is the Camera beside it, and its text mesh.
using UnityEngine;

public class tk2dCamera : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour {
    public string text;
}
