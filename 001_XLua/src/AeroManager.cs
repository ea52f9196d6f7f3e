/*
 * Holds one instance of each aerobatic and routes calls by the controller's aerobaticType.
 * Climbout and FlipFlop go to their own instances, and every other type goes to the horizontal
 * roll. Init must run first so each gets the controller's transforms.
 */
using UnityEngine;

[System.Serializable]
public class AeroManager {
    FlyController controller;

    public AeroHorizRoll horizRoll = new AeroHorizRoll();
    public AeroFlipFlop flipFlop = new AeroFlipFlop();
    public AeroClimbout climbout = new AeroClimbout();

    public void Init(FlyController controller, AeroController aero) {
        this.controller = controller;
        horizRoll.Init(controller, aero);
        flipFlop.Init(controller, aero);
        climbout.Init(controller, aero);
    }

    public void Prepare() {
        // If the previous aerobatic has not finished, all three are ended with normalEnd false
        // before the new one is prepared.
        if (controller.aerobaticLastStep) {
            horizRoll.ResetEnd(false);
            flipFlop.ResetEnd(false);
            climbout.ResetEnd(false);
        }
        if (controller.aerobaticType == AerobaticType.Climbout) {
            climbout.Prepare();
        } else if (controller.aerobaticType == AerobaticType.FlipFlop) {
            flipFlop.Prepare();
        } else {
            horizRoll.Prepare();
        }
    }

    public void Update() {
        if (controller.aerobaticType == AerobaticType.Climbout) {
            climbout.Update();
        } else if (controller.aerobaticType == AerobaticType.FlipFlop) {
            flipFlop.Update();
        } else {
            horizRoll.Update();
        }
    }
}
