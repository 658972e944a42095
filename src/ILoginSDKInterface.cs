/// <summary>
/// What the login layer (GameLogin) reports to the game: the channel SDK's login answers, the
/// server settings and which login screen to show. LoginBase implements it.
/// </summary>
public interface ILoginSDKInterface
{
    #region 注册登录
    void RegisterSuccess(RegisterParams param);
    void RegisterFailed(string msg);
    void LoginInitialized();
    void LoginSuccess(LoginParams param);
    void LoginFailed(string msg);
    void LogoutSuccess(AccountInfo oldAccount, AccountInfo newAccount);
    void SwitchLoginSuccess();
    void LoginReTry(LoginDelegate action);
    void AutoLogin(AccountInfo account);
    void ServerConfigSuccess(GameZone zone, GameServer server);
    void ServerConfigFailed();
    void OnUpdateMessage(string msg);
    #endregion

    #region LoginUI
    void LoginNoticeUI();
    void DaldanexLoginUI();
    void NoUISDKLoginUI();
    #endregion

    #region 游客登录，绑定
    void GuestLoginSuccess(LoginParams param);
    void BindSucceeded();
    void BindFailed(string msg);
    void BindFailedBinded(string msg);
    void BindFailedHaveData(string msg);
    void UnBindUserFailed();
    void UnBindUserSucceeded();
    #endregion
}
