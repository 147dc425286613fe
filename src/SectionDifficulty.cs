/// <summary>
/// Easy, medium and hard, by the letters the remote values use.
/// </summary>
public enum SectionDifficulty {
    E,
    M,
    H
}
