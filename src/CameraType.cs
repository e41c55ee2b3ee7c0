/// <summary>
/// The race camera views. Left is first and Forward last, so CameraManager.NextCam, which steps to
/// the next value and jumps from Forward back to Left, goes through all five.
/// </summary>
public enum CameraType
{
    Left,
    Right,
    Back,
    Center,
    Forward,
}
