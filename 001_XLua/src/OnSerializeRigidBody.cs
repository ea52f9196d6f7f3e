/// <summary>
/// Which rigidbody velocities to include: linear only, angular only, or all.
/// </summary>
public enum OnSerializeRigidBody
{
	OnlyVelocity,
	OnlyAngularVelocity,
	All
}
