/// <summary>
/// Declares fifteen values: none at 0, then type1 through type14 at 1 to 14.
/// </summary>
public enum MovieType
{
	none,
	type1,
	type2,
	type3,
	type4,
	type5,
	type6,
	type7,
	type8,
	type9,
	type10,
	type11,
	type12,
	type13,
	type14
}
