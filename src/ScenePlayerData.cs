/// <summary>
/// One racer's results in the current stage: Times per round in ms, and the points gathered.
/// </summary>
public class ScenePlayerData
{
    public int[] Times;
    public int Point;
}
