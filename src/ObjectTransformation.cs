/*
 * Nudges this object's own scale once, at Start, to fit the screen shape, then records the
 * resulting scale in any ButtonScript on the object or its direct children. Screens within 0.1 of
 * the 4:3 design ratio skip the adjustment. Other screens get a relative offset chosen by
 * aspect-ratio bucket, the isLandscape flag and whether the object is rotated. The
 * setOriginalScale calls must come after the adjustment, or buttons would store the unadjusted
 * scale.
 */
using UnityEngine;

public class ObjectTransformation : MonoBehaviour {
    void Start() {
        // For example, rounded ratios of 1.33 or 1.40 pass this test and only record the current
        // scales. A ratio of 1.50 fails and falls through to the switch.
        if (Utility.IsSameAsDesignAspectRatio()) {
            if (gameObject.GetComponent<ButtonScript>())
                gameObject.GetComponent<ButtonScript>().setOriginalScale(transform.localScale);

            // foreach over a Transform visits only immediate children. Their local scale is
            // recorded unchanged; only the parent's scale affects their size.
            foreach (Transform child in transform) {
                if (child.gameObject.GetComponent<ButtonScript>())
                    child.gameObject.GetComponent<ButtonScript>().setOriginalScale(child.localScale);
            }
            return;
        }

        switch (Utility.CalculateAspectRatioIndex()) {
            case 0: //3:2
                Apply3To2Transformation();
                break;

            case 1: //16:9 - default
                Apply16To9Transformation();
                break;

            case 2: //5:3
                Apply5To3Transformation();
                break;

            case 3: //8:5
                Apply8To5Transformation();
                break;

            // Index 4 is reached here only for ratios more than 0.1 from 4:3 whose nearest bucket
            // is still 4:3, such as a rounded 1.20.
            case 4: //4:3
                Apply4To3Transformation();
                break;
        }

        if (gameObject.GetComponent<ButtonScript>())
            gameObject.GetComponent<ButtonScript>().setOriginalScale(transform.localScale);

        foreach (Transform child in transform) {
            if (child.gameObject.GetComponent<ButtonScript>())
                child.gameObject.GetComponent<ButtonScript>().setOriginalScale(child.localScale);
        }

    }

    /// <summary>
    /// Offsets are added to the current scale, not assigned. For example, a landscape y of 1.0 ends
    /// at 0.915.
    /// </summary>
    void Apply3To2Transformation() {
        if (isLandscape) {
            Vector3 tempScale = transform.localScale;
            tempScale.y = tempScale.y - 0.085f;
            transform.localScale = tempScale;
        } else {
            // rotation is a quaternion, so z is a component, not an angle. It is zero when the
            // object has no rotation about z, which selects the unrotated offset.
            if(transform.rotation.z != 0) {
                Vector3 tempScale = transform.localScale;
                tempScale.x = tempScale.x - 0.05f;
                tempScale.y = tempScale.y - 0.0725f;
                transform.localScale = tempScale;
            } else {
                Vector3 tempScale = transform.localScale;
                tempScale.y = tempScale.y - 0.085f;
                transform.localScale = tempScale;
            }
        }

    }

    void Apply16To9Transformation() {
        if (isLandscape) {
            Vector3 tempScale = transform.localScale;
            tempScale.y = tempScale.y + 0.225f;
            transform.localScale = tempScale;
        } else {
            if(transform.rotation.z != 0) {
                Vector3 tempScale = transform.localScale;
                tempScale.x = tempScale.x - 0.05f;
                tempScale.y = tempScale.y - 0.0725f;
                transform.localScale = tempScale;
            } else {
                Vector3 tempScale = transform.localScale;
                tempScale.y = tempScale.y - 0.16875f;
                transform.localScale = tempScale;
            }
        }
    }

    void Apply5To3Transformation() {
        if (isLandscape) {
            Vector3 tempScale = transform.localScale;
            tempScale.y = tempScale.y + 0.19f;
            transform.localScale = tempScale;
        } else {
            if(transform.rotation.z != 0) {
                Vector3 tempScale = transform.localScale;
                tempScale.x = tempScale.x - 0.05f;
                tempScale.y = tempScale.y - 0.0725f;
                transform.localScale = tempScale;
            } else {
                Vector3 tempScale = transform.localScale;
                tempScale.y = tempScale.y - 0.19f;
                transform.localScale = tempScale;
            }
        }
    }

    void Apply8To5Transformation() {
        if (isLandscape) {
            Vector3 tempScale = transform.localScale;
            tempScale.y = tempScale.y - 0.034f;
            transform.localScale = tempScale;
        } else {
            if(transform.rotation.z != 0) {
                Vector3 tempScale = transform.localScale;
                tempScale.x = tempScale.x - 0.05f;
                tempScale.y = tempScale.y - 0.0725f;
                transform.localScale = tempScale;
            } else {
                Vector3 tempScale = transform.localScale;
                tempScale.y = tempScale.y - 0.135f;
                transform.localScale = tempScale;
            }
        }
    }


    /// <summary>
    /// Unlike the other buckets, the portrait case widens x, leaves y alone and has no rotated
    /// case.
    /// </summary>
    void Apply4To3Transformation() {
        if (isLandscape) {
            Vector3 tempScale = transform.localScale;
            tempScale.y = tempScale.y - 0.135f;
            transform.localScale = tempScale;
        } else {
            Vector3 tempScale = transform.localScale;
            tempScale.x = tempScale.x + 0.135f;
            transform.localScale = tempScale;
        }
    }

    /// <summary>
    /// Set in the Inspector rather than read from the screen, so it must match how the scene is
    /// laid out.
    /// </summary>
    public bool isLandscape;
}
