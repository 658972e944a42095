/// <summary>
/// An order handed to the channel billing (GameLogin.Pay), built by PayBase from the game
/// server's pay reply.
/// </summary>
public class PayParams
{
    public string ProductID { get; set; }
    public string ProductName { get; set; }
    public string ProductDesc { get; set; }
    /// <summary>Price in yuan.</summary>
    public int Price { get; set; }
    public int BuyNum { get; set; }
    public int CoinNum { get; set; }
    public string ServerID { get; set; }
    public string ServerName { get; set; }
    public string RoleID { get; set; }
    public string RoleName { get; set; }
    public int RoleLevel { get; set; }
    public string Vip { get; set; }
    public string OrderID { get; set; }
    public string Extension { get; set; }
    public string U8ID { get; set; }
    public string SDKUserID { get; set; }
}

/// <summary>
/// Role data submitted to the channel SDK (GameLogin.SubmitGameData).
/// </summary>
public class GameParams
{
    public int DataType { get; set; }
    public string RoleID { get; set; }
    public string RoleName { get; set; }
    public string RoleLevel { get; set; }
    public int ServerID { get; set; }
    public string ServerName { get; set; }
    public int MoneyNum { get; set; }
    public string RoleCreateTime { get; set; }
    public string RoleLevelUpTime { get; set; }
}
