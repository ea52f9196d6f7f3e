/// <summary>
/// Holds the input system of the plane that is flying, from its DoStart until it is destroyed.
/// </summary>
public static class FlightAcceleration
{
    private static IInputSystem inputSystem;

    public static void BindInputSystem(IInputSystem system)
    {
        inputSystem = system;
    }

    public static void ClearInputSystem()
    {
        inputSystem = null;
    }
}
