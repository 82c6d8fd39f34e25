/// <summary>
/// Camera view modes: four fixed directions plus chase and autopilot views.
/// </summary>
public enum CameraEnum
{
    CAMERA_FRONT,
    CAMERA_LEFT,
    CAMERA_RIGHT,
    CAMERA_REAR,
    CAMERA_CHASE,
    CAMERA_AUTOPILOT,
}
