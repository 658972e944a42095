using System.Collections.Generic;

/// <summary>
/// The SDK's answer to a register: the new account's name and password.
/// </summary>
public class RegisterParams
{
    public string UserName { get; set; }
    public string Password { get; set; }
}

/// <summary>
/// An account the SDK remembers or signs out: name, password and the id of the game server it
/// last used.
/// </summary>
public class AccountInfo
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public int GameServer { get; set; }
}

/// <summary>
/// A zone of the server list setting (Config/ServerList.json) with its servers.
/// </summary>
public class GameZone
{
    public int Id { get; set; }
    public string Name { get; set; }
    public List<GameServer> Servers { get; set; }
}

/// <summary>
/// A game server of the server list setting. The port is kept as the setting's text.
/// </summary>
public class GameServer
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public string Port { get; set; }
}

/// <summary>
/// A login step handed to LoginBase.LoginReTry to run again.
/// </summary>
public delegate void LoginDelegate();

/// <summary>
/// Third-party platforms an account can sign in with or bind to.
/// </summary>
public enum LoginPlatform
{
    Faceebook,
    Wechat,
}

/// <summary>
/// Which login screen the channel uses (Config/Channel.json): None, the channel SDK's own (the
/// game's SDK panel, after the notice); Show, the game's login choices (UILoginDaldanex); DALDANEX,
/// the account SDK's own screens (UILoginDaldanex switches itself off; a failed login asks again).
/// </summary>
public enum CHANNEL_UI
{
    None,
    Show,
    DALDANEX,
}

/// <summary>
/// The channel the build is published on (Config/Channel.json).
/// </summary>
public enum CHANNEL_NAME
{
    CHANNEL_NAME_ANDROID,
    CHANNEL_NAME_ANDROID_OPPO,
}
