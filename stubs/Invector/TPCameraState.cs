// Stand-in for the Invector third-person camera's state (TPCamera.currentState): only its name.
public class TPCameraState
{
    public string Name;

    public TPCameraState(string name)
    {
        Name = name;
    }
}
