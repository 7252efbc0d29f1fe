// Stand-in for the joystick package's SimpleInput: the axis value that the host set, as
// Input.GetAxis gives it.
public static class SimpleInput
{
    public static float GetAxis(string axis) => UnityEngine.Input.GetAxis(axis);
}
