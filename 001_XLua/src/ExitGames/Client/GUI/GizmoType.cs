/*
 * Four shapes numbered 0 to 3; even values are wire and odd values are solid.
 */
using ExitGames.Client.GUI;
using UnityEngine;

namespace ExitGames.Client.GUI {
    public enum GizmoType {
        WireSphere = 0,
        Sphere = 1,
        WireCube = 2,
        Cube = 3,
    }
}
