/// <summary>
/// Event keys of the game systems, from 1000. The sign-in keys are the ones UISign uses under
/// EEventType, so the screen and SignSys hear one event.
/// </summary>
public class EventIDSys
{
    public const int MainHome_ShowMainHomeUI = 1000;
    public const int MainHome_HideMainHomeUI = 1001;

    public const int Shop_Show = 1010;
    public const int Shop_Hide = 1011;

    public const int Sign_SignShow = (int)EEventType.Sign_Show;
    public const int Sign_UpdateSignInfo = (int)EEventType.Sign_Update;
    public const int SignClick_SignReceive = (int)EEventType.Sign_Receive;
    public const int SignClick_SignDouble = (int)EEventType.Sign_Double;
    public const int SignClick_SignBackClick = 1020;

    public const int Level_Show = 1030;
    public const int BossLevel_BossLevelLoaded = 1040;

    public const int GiftAD_ShowGift = 1050;
    public const int GiftAD_GiftHide = 1051;

    public const int Idel_ToastTips = 1060;
}
