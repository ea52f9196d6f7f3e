/// <summary>
/// Which transform parts to include: position, rotation, scale, position and rotation, or all.
/// </summary>
public enum OnSerializeTransform
{
	OnlyPosition,
	OnlyRotation,
	OnlyScale,
	PositionAndRotation,
	All
}
