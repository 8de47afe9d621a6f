using System.Xml.Serialization;

/// <summary>A challenge level as the levels file lists it.</summary>
[XmlType("Level")]
public class ChallengeLevelStoredData
{
	public int id;
	public string systemName;
	public int version;
	public MedalTimes medalTimes;
}
