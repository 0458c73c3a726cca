/*
 * Static screen helpers. CalculateAspectRatioIndex maps the screen to the nearest of five stored
 * ratios, and IsSameAsDesignAspectRatio tests closeness to 4:3. Both use IsLandscape to divide the
 * longer side by the shorter, so portrait and landscape give the same value. The component itself
 * only stops the screen from sleeping once it wakes.
 */
using UnityEngine;

public class Utility : MonoBehaviour {

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Calculates the index of matching aspect ratio
    /// </summary>
    /// <returns>The aspect ratio index.</returns>
    public static int CalculateAspectRatioIndex() {
        double currentAspectRatio = 0;
        if (IsLandscape())
            currentAspectRatio = System.Math.Round(Screen.width * 1.0f / Screen.height, 2);
        else
            currentAspectRatio = System.Math.Round(Screen.height * 1.0f / Screen.width, 2);
        double[] aspectRatio = new double[5];
        // Rounded to two places, the table is 1.5, 1.78, 1.71, 1.6 and 1.33. At 1920x1080 the
        // ratio is 1.78, so index 1 wins; at 1280x800 it is 1.6, so index 3 wins.
        aspectRatio[0] = System.Math.Round(3 / 2.0f, 2);
        aspectRatio[1] = System.Math.Round(16 / 9.0f, 2);
        aspectRatio[2] = System.Math.Round(1024 / 600.0f, 2);
        aspectRatio[3] = System.Math.Round(8 / 5.0f, 2);
        aspectRatio[4] = System.Math.Round(4 / 3.0f, 2);
        float diff = Mathf.Abs((float)(aspectRatio[0]) - (float)currentAspectRatio);
        int index = 0;
        for (int iterator = 1; iterator < aspectRatio.Length; iterator++) {
            double absDifference = Mathf.Abs((float)aspectRatio[iterator] - (float)(currentAspectRatio));
            // Strict less-than keeps the earlier index on a tie.
            if (absDifference < diff) {
                diff = (float)absDifference;
                index = iterator;
            }
        }
        return index;
    }

    public static bool IsSameAsDesignAspectRatio() {
        double currentAspectRatio = 0;
        double threshold = 0.1;
        if (IsLandscape())
            currentAspectRatio = System.Math.Round(Screen.width * 1.0f / Screen.height, 2);
        else
            currentAspectRatio = System.Math.Round(Screen.height * 1.0f / Screen.width, 2);

        double designScreenAspectRatio = 4 / 3.0f;
        double difference = System.Math.Abs(currentAspectRatio - designScreenAspectRatio);
        // With the 0.1 threshold, rounded ratios from 1.24 to 1.43 count as the design ratio,
        // while 1.5 does not.
        if (difference > threshold)
            return false;
        return true;
    }

    public static bool IsLandscape() {
        if (Screen.width > Screen.height) {
            return true;
        } else {
            return false;
        }
    }

    public static bool IsLandscapeByOrientation () {
        if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
            return true;
        } else {
            return false;
        }
    }
}
