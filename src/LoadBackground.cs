/*
 * Swaps in a background sprite and sets an absolute x/y scale for the screen shape as soon as the
 * object wakes. The bucket number from Utility.CalculateAspectRatioIndex indexes both the
 * backgrounds array and the scale table below.
 */
using UnityEngine;

public class LoadBackground : MonoBehaviour {

    void Awake()
    {
        spriteRenderComp = GetComponent<SpriteRenderer>();
        // Without a SpriteRenderer nothing changes, not even the scale.
        if (spriteRenderComp)
            ChooseBackground();
    }

    private void ChooseBackground()
    {
        // The cases assign x and y outright rather than adjusting them. z keeps the scene's value,
        // and so do both axes for index 1.
        Vector3 tmpScale = transform.localScale;
        switch (Utility.CalculateAspectRatioIndex())
        {
            case 0:
                {   //3:2
                    spriteRenderComp.sprite = backgrounds[0];
                    tmpScale.x = 2.0f;
                    tmpScale.y = 1.7f;
                }
                break;

            case 1:
                {	//16:9. Default 
                    spriteRenderComp.sprite = backgrounds[1];
                }
                break;

            case 2:
                {	//5:3
                    spriteRenderComp.sprite = backgrounds[2];
                    tmpScale.x = 1.88f;
                    tmpScale.y = 1.8f;
                }
                break;

            case 3:
                {	//8:5
                    spriteRenderComp.sprite = backgrounds[3];
                    tmpScale.x = 1.50f;
                    tmpScale.y = 1.35f;
                }
                break;

            case 4:
                {	//4:3
                    spriteRenderComp.sprite = backgrounds[4];
                    tmpScale.x = 0.94f;
                    tmpScale.y = 0.71f;
                }
                break;
        }
        transform.localScale = tmpScale;
    }

    /// <summary>
    /// Needs at least five sprites, ordered to match indices 0 to 4.
    /// </summary>
    public Sprite[] backgrounds;
    private SpriteRenderer spriteRenderComp;

}
