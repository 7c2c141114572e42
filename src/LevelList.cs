/// <summary>
/// Holds the LEVELS enum, whose one value END equals 27.
/// </summary>
public class LevelList
{
	public enum LEVELS { END = 27 }
}
