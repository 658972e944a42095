/// <summary>
/// Events LoginBase raises. Those that drive a login screen carry that screen's EventValue key;
/// the others have keys of their own, from 3000.
/// </summary>
public enum ELoginEvent
{
    SDK_LAST_LOGIN_INFO = EventValue.eUpdateAccountInfo,
    SDK_WELCOME = EventValue.eAccountChange,
    SKIP_STARTGAME = EventValue.eServerChange,
    UI_EYEAHUI = EventValue.eShowLoginDaldanex,
    UI_SDK_NOUI = EventValue.eShowLoginSDK,
    SDK_DALDANEX_NOTICE = EventValue.eShowLoginNotice,
    SDK_BIND_FAILED = EventValue.eShowLoginBindTips,
    LOG_SETTING_BIND_USER = EventValue.eShowLoginBind,
    LOG_SETTING_BIND_SUCCESS = EventValue.eHideLoginBind,
    SDK_REGISTER_SUCCESS = EventValue.eHideRegister,
    SDK_LOGIN_SUCCESS = EventValue.eHideAccount,
    SDK_SERVER_SUCCESS = EventValue.eHideServerList,

    SDK_REQ_LOGIN = 3000,
    SKIP_SERVERLIST = 3001,
    LOG_ENABLEEYEAHBTN = 3002,
}
