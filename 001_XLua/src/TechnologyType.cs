using UnityEngine;

/// <summary>
/// Technology kinds; NONE is 0, followed by sixteen coded members numbered 1 to 16.
/// </summary>
public enum TechnologyType
{
	NONE,
	JPSH,
	DDSH,
	YYXT,
	JPZQ,
	DDZQ,
	KSDD,
	LDGR,
	JDJM,
	YSLD,
	DZGR,
	FGR,
	ARM,
	DFM,
	SPD,
	ENEG,
	CRI
}
