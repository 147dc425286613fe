/// <summary>
/// A value with its weight for Extensions.RandomWithProbability.
/// </summary>
public class ObjectWithProbability<T> {

    public ObjectWithProbability(T value, float probability) {
        Value = value;
        Probability = probability;
    }

    public T Value { get; private set; }
    public float Probability { get; private set; }
}
