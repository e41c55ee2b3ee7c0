/*
 * Pairs a color with its name so both travel as one argument.
 */
using UnityEngine;

public class ColorArgs
{
    public Color color;
    public string colorName;
    public ColorArgs(Color color, string colorName)
    {
        this.color = color;
        this.colorName = colorName;
    }
}
