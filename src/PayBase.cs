/*
 * Turns the server's pay response into a call to the channel SDK's payment. The constructor
 * registers Pay as the handler for the CSResPay protocol ID, and the finalizer detaches it. Pay
 * needs login parameters set earlier through PayInit or Param. On success it builds a PayParams
 * from the server's product, order and extension fields together with the login IDs, and passes it
 * to GameLogin.Pay. Any other result goes through PayFailed.
 */
using System;

public class PayBase : Singleton<PayBase>, IPaySDKInterface
{
    LoginParams m_loginParam = null;
    /// <summary>
    /// Invoked by PayFailed at most once, then cleared.
    /// </summary>
    Action<bool, string> m_payCallBack = null;
    public LoginParams Param
    {
        get { return m_loginParam; }
        set { m_loginParam = value; }
    }

    public PayBase()
    {
        GameSystem.EventMgr.AddListener(csproto.CSProtoExtension.GetProtocolID(typeof(csproto.CSResPay)), Pay);
    }

    ~PayBase()
    {
         GameSystem.EventMgr.DetachListener(csproto.CSProtoExtension.GetProtocolID(typeof(csproto.CSResPay)), Pay);
    }

    public void PayInit(LoginParams param)
    {
        m_loginParam = param;
    }

    public void PaySuccess()
    {
        Debugger.Log("PaySuccess!");
    }

    public void PayFailed(string msg)
    {
        Debugger.Log("PayFailed msg = {0}", msg);
        if (m_payCallBack != null)
        {
            // After it runs, the callback is cleared, so a second failure finds it null and does
            // not call it again.
            m_payCallBack(false, msg);
        }
        m_payCallBack = null;
    }

    /// <summary>
    /// Returns false only when login parameters are missing; both result branches return true.
    /// </summary>
    bool Pay(IEvent evt)
    {
        if (m_loginParam == null)
        {
            Debugger.LogError("登陆数据为空，无法支付！");
            return false;
        }

        NetEvent netEvt = (NetEvent)evt;
        // Assumes the event is a NetEvent whose first parameter is a CSMsgResponse; any other type
        // makes the cast throw.
        csproto.CSMsgResBody body = ((CSMsgResponse)netEvt.GetParam1()).Body;
        csproto.CSResPay payRes = body.Pay;

        // A result of 1 is the only success case; any other value is reported as an unknown
        // product ID.
        if (1 == payRes.Result)
        {
            csproto.CSPayInfo payInfo = payRes.Detail;
            // The numeric product ID from the server is turned into the string that PayParams
            // expects.
            string productId = payInfo.ProductID.ToString();
            PayParams param = new PayParams()
            {
                ProductID = productId,          // 商品ID
                ProductName = "aaa",           // 商品名称
                ProductDesc = "aaa xxx",           // 商品描述
                Price = 6,                   // 商品价格，单位元
                BuyNum = 1,                     // 购买个数
                CoinNum = 0,                    // 游戏币数量
                ServerID = "",                  // 区服ID
                ServerName = "",                // 区服名称
                RoleID = "",                    // 角色ID
                RoleName = "",                  // 角色名称
                RoleLevel = 1,                  // 角色等级
                Vip = "",                       
                OrderID = payInfo.OrderID,      // 订单ID
                Extension = payInfo.Extension,  // 扩展参数
                U8ID = m_loginParam.U8ID,       // U8ID
                SDKUserID = m_loginParam.SDKUserID, // 渠道UserID
            };
            Singleton<GameLogin>.Instance.Pay(param);
            return true;
        }
        else
        {
            PayFailed("商品ID不存在");
            return true;
        }
    }
}
