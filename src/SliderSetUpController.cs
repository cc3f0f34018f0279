/*
 * Recolors each listed slider every frame to match the active input type, so switching input shows
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderSetUpController : MonoBehaviour
{
    public Slider[] sliders;

    public Color lightBrownColor;
    public Color brownColor;

    private void Update()
    {

        foreach (Slider s in sliders)
        {
            // ColorBlock is a struct, so edits to this copy take effect only once it is assigned
            // back to s.colors.
            ColorBlock cb = s.colors;
            if(InputController.getInput()== InputController.InputType.Controller)
            {
                cb.normalColor = lightBrownColor;
                cb.highlightedColor = brownColor;
                cb.pressedColor =  brownColor;
                cb.disabledColor =  brownColor;
            }
            else
            {
                cb.normalColor = brownColor;
                cb.highlightedColor = brownColor;
                cb.pressedColor = lightBrownColor;
                cb.disabledColor = brownColor;
            }
            s.colors = cb;
        }
    }
}
