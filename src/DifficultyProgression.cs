using System;

public class DifficultyProgression {

    /// <summary>
    /// The section difficulty used from fromScore to toScore.
    /// </summary>
    [Serializable]
    public class DifficultyProgressionStep {
        public SectionDifficulty difficulty;
        public int fromScore;
        public int toScore;
    }
}
