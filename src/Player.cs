/// <summary>
/// A match player; score screens subtract one from PlayerNumber for indices.
/// </summary>
public class Player
{
	public int PlayerNumber { get; set; }
}
