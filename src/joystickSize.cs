using UnityEngine;
using System;

[Serializable]
public class joystickSize : MonoBehaviour
{
    private GUITexture gui;
    public bool isCercle;

    public virtual void Start()
    {
        float size = 0f;
        // Only screens taller than 1000 pixels are resized. Smaller screens keep the texture's
        // existing inset.
        if (Screen.height > 1000)
        {
            gui = (GUITexture)GetComponent(typeof(GUITexture));
            if (!isCercle)
            {
                // This is integer division, so a 1080-pixel screen gives 154. The circle branch
                // gives 308.57.
                size = Screen.height / 7;
            }
            else
            {
                size = Screen.height / 3.5f;
            }
            // Centres the square on the texture's position.
            Rect rect1 = new Rect(-(size / 2f), -(size / 2f), size, size);
            gui.pixelInset = rect1;
        }
    }
}
