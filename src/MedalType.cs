/// <summary>
/// Medal grades in declared order, from none up to prismatic.
/// </summary>
public enum MedalType
{
	none,
	bronze,
	silver,
	gold,
	platinum,
	prismatic
}
