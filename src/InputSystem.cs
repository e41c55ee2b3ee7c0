using UnityEngine;

/// <summary>
/// The race controls: held throttle and brake, and steering from the tilt (controller 0) or from
/// the left and right buttons (1 buttons, 2 wheel).
/// </summary>
public class InputSystem : MonoBehaviour
{
    public static InputSystem inputSystem;

    public bool left;
    public bool right;
    public bool accel;
    public bool brake;
    /// <summary>
    /// 0 tilt, 1 buttons, 2 wheel, as SetManager.ControlType.
    /// </summary>
    public int controller = 1;

    void Awake()
    {
        inputSystem = this;
    }

    public void Accel(bool b)
    {
        accel = b;
    }

    public void Brake(bool b)
    {
        brake = b;
    }

    public void SwitchController(int ty)
    {
        controller = ty;
    }

    /// <summary>
    /// -1 full left to 1 full right.
    /// </summary>
    public float Steer
    {
        get
        {
            if (controller == 0)
            {
                return Input.acceleration.x;
            }
            return (right ? 1 : 0) - (left ? 1 : 0);
        }
    }

    public float Throttle
    {
        get { return accel ? 1 : 0; }
    }

    public int BrakeValue
    {
        get { return brake ? 1 : 0; }
    }
}
