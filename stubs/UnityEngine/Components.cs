// Stand-in for Unity's engine (UnityEngine): camera, sprites, sound, animator and colliders. Nothing
// is drawn or heard: sound prints what would be heard, `look` in the host describes what is in view.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    // An orthographic camera centred on its position, drawing into `rect` of the screen.
    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Color backgroundColor;

        public static Camera main {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        internal float halfWidth { get { return orthographicSize * rect.width * Screen.width / (rect.height * Screen.height); } }

        public Ray ScreenPointToRay(Vector3 point) {
            Vector3 p = transform.position;
            float x = (point.x / Screen.width - rect.x) / rect.width, y = (point.y / Screen.height - rect.y) / rect.height;
            return new Ray(new Vector3(p.x + (2 * x - 1) * halfWidth, p.y + (2 * y - 1) * orthographicSize, p.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 world) {
            Vector3 p = transform.position;
            return new Vector3((rect.x + rect.width * ((world.x - p.x) / halfWidth + 1) / 2) * Screen.width,
                (rect.y + rect.height * ((world.y - p.y) / orthographicSize + 1) / 2) * Screen.height, world.z - p.z);
        }
    }

    // A blank placeholder picture: a name and a size in world units.
    public class Sprite : Object {
        public readonly Vector2 size;
        public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
        public Bounds bounds {
            get { Vector3 half = transform.HalfSize(sprite.size.x, sprite.size.y); return new Bounds(transform.position, half * 2); }
        }
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    // Prints what would be heard: a one-shot at once, a start, change or stop of play when it holds
    // at the frame's end (a clip stopped and played again in one frame plays on).
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        AudioClip heard;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            EngineHost.played.Add(this);
        }

        public void Stop() {
            isPlaying = false;
            EngineHost.played.Add(this);
        }

        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[audio] " + clip.name); }

        internal void EndOfFrame() {
            AudioClip playing = isPlaying ? clip : null;
            if (playing != heard)
                Console.WriteLine(playing != null ? "[audio] play " + clip.name + (loop ? " (loop)" : "") : "[audio] stop " + heard.name);
            heard = playing;
        }
    }

    // Integer parameters, and one animation event: the method named eventName is sent to the
    // object's scripts eventTime seconds after the object is enabled.
    public class Animator : Behaviour {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public string eventName;
        public float eventTime;
        int activations;

        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
        public void SetInteger(string name, int value) { integers[name] = value; }

        internal override void Activated(bool active) {
            int activation = ++activations;
            if (active && eventName != null)
                EngineHost.Schedule(eventTime, () => {
                    if (activation == activations && enabled)
                        EngineHost.SendMessage(gameObject, eventName);
                });
        }
    }

    // 3D colliders: only boxes, hit by Physics.Raycast and the mouse.
    public class Collider : Component { }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public static class Physics {
        // The nearest active box under the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit();
            foreach (BoxCollider box in EngineHost.components.OfType<BoxCollider>().Where(b => b.gameObject.activeInHierarchy)) {
                Vector3 half = box.transform.HalfSize(box.size.x, box.size.y), p = box.transform.position;
                if (Math.Abs(ray.origin.x - p.x) <= half.x && Math.Abs(ray.origin.y - p.y) <= half.y
                    && (hit.collider == null || p.z < hit.collider.transform.position.z))
                    hit.collider = box;
            }
            return hit.collider != null;
        }
    }

    // 2D colliders, all taken as boxes by the host's contact step.
    public abstract class Collider2D : Behaviour {
        public bool isTrigger;
        internal abstract Vector2 Size { get; }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
        internal override Vector2 Size { get { return new Vector2(2 * radius, 2 * radius); } }
    }

    public class Collision2D {
        public Transform transform;
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }
}
