/// <summary>
/// The channel SDK's answer to a login: what the game server login (LoginBase.ConnetServer) and
/// the payments (PayBase) send on.
/// </summary>
public class LoginParams
{
    /// <summary>The account name the game server login sends as U8Name.</summary>
    public string UserName { get; set; }

    /// <summary>The SDK's access token for this login.</summary>
    public string Token { get; set; }

    /// <summary>The SDK's user id.</summary>
    public string U8ID { get; set; }

    /// <summary>The channel's user id.</summary>
    public string SDKUserID { get; set; }

    /// <summary>The name the login screen greets.</summary>
    public string SDKUserName { get; set; }

    /// <summary>How the account signed in: "Account", "Guest", "FaceBook" or "Wechat".</summary>
    public string LoginPlatform { get; set; }
}
