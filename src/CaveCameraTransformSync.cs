/// <summary>
/// The TransformSync of a camera of the lift; clients keep it with the cameras.
/// </summary>
public class CaveCameraTransformSync : TransformSync
{
}
