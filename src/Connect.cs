/// <summary>
/// Callback taking an int connection status; ConnectionStatus names the values 0 to 2.
/// </summary>
public delegate void ConnectCallBack(int connectedStatus);

public enum ConnectionStatus
{
    ConnFailure = 0,
    ConnSuccess,
    ReConnSuccess

}
