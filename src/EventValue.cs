/// <summary>
/// Event keys the login and network screens listen to, from 2000. LoginBase raises several of
/// them under their ELoginEvent names, and NetConnectionCSharp the reconnect ones under GameEvent.
/// </summary>
public class EventValue
{
    public const int eReconnectNetDisconnected = 2000;
    public const int eReconnectNetConnecting = 2001;
    public const int eReconnectNetConnected = 2002;

    public const int eShowAccount = 2010;
    public const int eHideAccount = 2011;
    public const int eUpdateAccountInfo = 2012;
    public const int eAccountChange = 2013;
    public const int eServerChange = 2014;

    public const int eShowRegister = 2020;
    public const int eHideRegister = 2021;

    public const int eShowServerList = 2030;
    public const int eHideServerList = 2031;

    public const int eShowLoginDaldanex = 2040;
    public const int eHideLoginDaldanex = 2041;
    public const int eShowLoginSDK = 2042;
    public const int eHideLoginSDK = 2043;
    public const int eShowLoginNotice = 2044;

    public const int eShowLoginBind = 2050;
    public const int eHideLoginBind = 2051;
    public const int eShowLoginBindTips = 2052;
}
