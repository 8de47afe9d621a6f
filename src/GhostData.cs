/// <summary>A recorded ghost of one level.</summary>
public class GhostData
{
	public int levelID;
	public byte[] ghostData;
	public GhostType type;

	public GhostData(int levelID, byte[] ghostData, GhostType type)
	{
		this.levelID = levelID;
		this.ghostData = ghostData;
		this.type = type;
	}
}
