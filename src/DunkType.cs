/// <summary>
/// The dunk tricks. The example's TricksDB receives only the first five.
/// </summary>
public enum DunkType {
    Windmill,
    Star,
    Twine,
    Tomahawk,
    Reverse,
    Backflip,
    Frontflip,
    Helicopter
}
