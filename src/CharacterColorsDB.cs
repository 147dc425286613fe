/*
 * Keeps each mascot's colour array, and once Init sets Instance, returns one colour for a
 * character and a CharacterColors slot.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each mascot's colours, in the order of CharacterColors.
/// </summary>
public class CharacterColorsDB : DBClass
{
    public static CharacterColorsDB Instance;

    [SerializeField] List<MascotColors> mascotsColors;

    public override void Init()
    {
        Instance = this;
    }

    public Color GetCurrentColor(CharacterType character, CharacterColors color)
    {
        // First throws if the mascot has no entry. For example, Wear2Color reads colors[2].
        return mascotsColors.First((x) => x.character == character).colors[(int)color];
    }

    [System.Serializable]
    public class MascotColors
    {
        public CharacterType character;
        public Color[] colors;
    }
}
