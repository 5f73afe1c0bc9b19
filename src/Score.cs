/// <summary>
/// Serializable holder for one integer, so JsonUtility can write and read it.
/// </summary>
[System.Serializable]
public class Score {
    public int score;
}
