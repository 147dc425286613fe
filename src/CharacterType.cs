/// <summary>
/// The mascots. The example scene uses only the first four.
/// </summary>
public enum CharacterType {
    Lion,
    Tiger,
    Bear,
    Eagle,
    Shark,
    Bull,
    Wolf,
    Gorilla
}
