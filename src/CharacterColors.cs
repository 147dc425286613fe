/// <summary>
/// Indexes each mascot's colour array: body first, then two wear colours.
/// </summary>
public enum CharacterColors {
    BodyColor,
    Wear1Color,
    Wear2Color
}
