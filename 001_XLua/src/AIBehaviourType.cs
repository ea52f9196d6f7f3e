/// <summary>
/// Declares named behaviour values. Most are grouped under top, down, left and right, with In, Out,
/// Circle and Horizon variants, and keep, horizon, back, rapidBack and none come last.
/// </summary>
public enum AIBehaviourType
{
	top,
	topIn,
	topOut,
	down,
	downIn,
	downOut,
	left,
	leftCircle,
	leftHorizon,
	leftHorizonIn,
	leftHorizonOut,
	leftDownHorizon,
	leftDownHorizonIn,
	leftDownHorizonOut,
	leftUpHorizon,
	leftUpHorizonIn,
	leftUpHorizonOut,
	right,
	rightCircle,
	rightHorizon,
	rightHorizonIn,
	rightHorizonOut,
	rightUpHorizon,
	rightUpHorizonIn,
	rightUpHorizonOut,
	rightDownHorizon,
	rightDownHorizonIn,
	rightDownHorizonOut,
	keep,
	horizon,
	back,
	rapidBack,
	none
}
