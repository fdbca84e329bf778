/*
 * Feeds button presses and device tilt into the motorcycle controller's steer and motor inputs,
 * with PlayerPrefs selecting tilt steering and automatic gas.
 */
using UnityEngine;

public class InputSystem : MonoBehaviour
{
    private int Horizonta;
    void Update()
    {
         // In tilt mode this overwrites Horizontal's value every frame.
         if (PlayerPrefs.GetString("ControlBy", "Button") == "Tilt")
        {
            RMCRealisticMotorcycleController.Inst.steerInput = Input.acceleration.x;
        }

        if (PlayerPrefs.GetString("GasBy", "Manual") == "Auto")
        {
            RMCRealisticMotorcycleController.Inst.motorInput = 1;
        }
    }
    public void Vertical(int i = 0)
    {
        RMCRealisticMotorcycleController.Inst.motorInput = i;
    }
    public void Horizontal(int i = 0)
    {
        RMCRealisticMotorcycleController.Inst.steerInput = i;
    }
}
