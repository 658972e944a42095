// Stand-in for the channel SDK (SDKInterface): the publisher's sign-in and billing service is not
// rebuilt. Accounts (register and login with a password check, the device's guest, third-party
// platform accounts, binding, logout) and the last signed-in account are kept in a file under
// Application.persistentDataPath. Billing records every order and answers unpaid unless the test's
// own call (ConfirmNextPayment) has the player pay the next one. Submitted role data is recorded.
// Answers come through the callbacks the game sets (LoginSucceeded, PayFailed, ...), at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>A signed-in user as the SDK reports it.</summary>
public class SDKUser
{
    public string UserId;
    public string UserName;
    public string Token;
    public string SDKUserId;
    public string SDKUserName;
    /// <summary>"Account", "Guest" or the third-party platform's name.</summary>
    public string Platform;
    public bool Guest;
}

/// <summary>An order the billing was asked to pay.</summary>
public class SDKOrder
{
    public string OrderId;
    public string ProductId;
    public int Price;
    public string UserId;
    public bool Paid;
}

/// <summary>Role data the game submitted.</summary>
public class SDKRoleData
{
    public int DataType;
    public string RoleId;
    public string RoleName;
    public string RoleLevel;
    public int ServerId;
    public string ServerName;
    public int MoneyNum;
}

public class SDKInterface
{
    class Account
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    class Store
    {
        public int NextId { get; set; } = 10001;
        public List<Account> Accounts { get; set; } = new List<Account>();
        /// <summary>Third-party platform name to the account its user is bound to.</summary>
        public Dictionary<string, int> Platforms { get; set; } = new Dictionary<string, int>();
        /// <summary>The device's guest account, 0 until the first guest login.</summary>
        public int DeviceGuest { get; set; }
        public string LastUserName { get; set; } = "";
        public string LastPassword { get; set; } = "";
    }

    static readonly SDKInterface s_instance = new SDKInterface();

    public static SDKInterface Instance
    {
        get { return s_instance; }
    }

    Store m_store;
    string m_loadedFrom;
    Account m_session;
    bool m_sessionGuest;
    bool m_payNext;
    readonly List<SDKOrder> m_orders = new List<SDKOrder>();
    readonly List<SDKRoleData> m_roleData = new List<SDKRoleData>();

    #region Callbacks the game sets
    public Action Initialized;
    /// <summary>Name and password of the new account.</summary>
    public Action<string, string> RegisterSucceeded;
    public Action<string> RegisterFailed;
    public Action<SDKUser> LoginSucceeded;
    public Action<string> LoginFailed;
    /// <summary>The platform bound.</summary>
    public Action<string> BindSucceeded;
    public Action<string> BindFailed;
    /// <summary>The platform's user is already bound to another account.</summary>
    public Action<string> BindFailedBinded;
    /// <summary>Name and password of the account signed out.</summary>
    public Action<string, string> LogoutSucceeded;
    /// <summary>The order id.</summary>
    public Action<string> PaySucceeded;
    /// <summary>The order id and why it is not paid.</summary>
    public Action<string, string> PayFailed;
    #endregion

    /// <summary>Orders asked for, oldest first.</summary>
    public IReadOnlyList<SDKOrder> Orders
    {
        get { return m_orders; }
    }

    /// <summary>Role data submitted, oldest first.</summary>
    public IReadOnlyList<SDKRoleData> RoleData
    {
        get { return m_roleData; }
    }

    string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SDKAccounts.json"); }
    }

    /// <summary>The accounts of the current persistentDataPath, read from its file on first use.</summary>
    Store Data
    {
        get
        {
            string path = FilePath;
            if (m_store == null || m_loadedFrom != path)
            {
                m_store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                m_loadedFrom = path;
                m_session = null;
            }
            return m_store;
        }
    }

    void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
    }

    public void Init()
    {
        Initialized?.Invoke();
    }

    /// <summary>The account last signed in with a password, until a logout.</summary>
    public bool GetLastAccount(out string userName, out string password)
    {
        userName = Data.LastUserName;
        password = Data.LastPassword;
        return !string.IsNullOrEmpty(userName);
    }

    public void Register(string userName, string password)
    {
        if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
        {
            RegisterFailed?.Invoke("帐号或密码为空");
            return;
        }
        if (Data.Accounts.Exists(a => a.UserName == userName))
        {
            RegisterFailed?.Invoke("帐号已存在: " + userName);
            return;
        }
        NewAccount(userName, password);
        Save();
        RegisterSucceeded?.Invoke(userName, password);
    }

    public void Login(string userName, string password)
    {
        Account account = Data.Accounts.Find(a => a.UserName == userName);
        if (account == null)
        {
            LoginFailed?.Invoke("帐号不存在: " + userName);
            return;
        }
        if (string.IsNullOrEmpty(account.Password) || account.Password != password)
        {
            LoginFailed?.Invoke("密码错误");
            return;
        }
        Data.LastUserName = userName;
        Data.LastPassword = password;
        Save();
        SignIn(account, "Account", false);
    }

    /// <summary>
    /// The SDK's own login screen. The stand-in has no screen: it signs in the account it
    /// remembers, or fails when there is none.
    /// </summary>
    public void Login()
    {
        if (string.IsNullOrEmpty(Data.LastUserName))
        {
            LoginFailed?.Invoke("没有可登录的帐号");
            return;
        }
        Login(Data.LastUserName, Data.LastPassword);
    }

    /// <summary>Signs in the device's guest account, made on the first guest login.</summary>
    public void LoginGuest()
    {
        Account guest = Data.Accounts.Find(a => a.Id == Data.DeviceGuest);
        if (guest == null)
        {
            guest = NewAccount("", "");
            guest.UserName = "Guest_" + guest.Id;
            Data.DeviceGuest = guest.Id;
            Save();
        }
        SignIn(guest, "Guest", true);
    }

    /// <summary>
    /// Signs in the device's user of a third-party platform: the account bound to it, made on its
    /// first login.
    /// </summary>
    public void LoginPlatform(string platform)
    {
        int id;
        Account account = Data.Platforms.TryGetValue(platform, out id) ? Data.Accounts.Find(a => a.Id == id) : null;
        if (account == null)
        {
            account = NewAccount("", "");
            account.UserName = platform + "_" + account.Id;
            Data.Platforms[platform] = account.Id;
            Save();
        }
        SignIn(account, platform, false);
    }

    /// <summary>Binds the device's user of a platform to the signed-in guest account.</summary>
    public void Bind(string platform)
    {
        if (m_session == null || !m_sessionGuest)
        {
            BindFailed?.Invoke("只有游客帐号可以绑定");
            return;
        }
        int id;
        if (Data.Platforms.TryGetValue(platform, out id) && id != m_session.Id)
        {
            BindFailedBinded?.Invoke("该" + platform + "帐号已绑定其它帐号");
            return;
        }
        Data.Platforms[platform] = m_session.Id;
        Save();
        BindSucceeded?.Invoke(platform);
    }

    /// <summary>Signs out and forgets the remembered account.</summary>
    public void Logout()
    {
        string userName = m_session != null ? m_session.UserName : "";
        string password = m_session != null ? m_session.Password : "";
        m_session = null;
        Data.LastUserName = "";
        Data.LastPassword = "";
        Save();
        LogoutSucceeded?.Invoke(userName, password);
    }

    /// <summary>
    /// The player pays the next order (a test's own call); otherwise every order answers unpaid.
    /// </summary>
    public void ConfirmNextPayment()
    {
        m_payNext = true;
    }

    public void Pay(string orderId, string productId, int price, string userId)
    {
        SDKOrder order = new SDKOrder()
        {
            OrderId = orderId,
            ProductId = productId,
            Price = price,
            UserId = userId,
        };
        m_orders.Add(order);
        if (!Data.Accounts.Exists(a => a.Id.ToString() == userId))
        {
            PayFailed?.Invoke(orderId, "用户未登录");
            return;
        }
        if (!m_payNext)
        {
            PayFailed?.Invoke(orderId, "未支付");
            return;
        }
        m_payNext = false;
        order.Paid = true;
        PaySucceeded?.Invoke(orderId);
    }

    public void SubmitRoleData(int dataType, string roleId, string roleName, string roleLevel, int serverId, string serverName, int moneyNum)
    {
        m_roleData.Add(new SDKRoleData()
        {
            DataType = dataType,
            RoleId = roleId,
            RoleName = roleName,
            RoleLevel = roleLevel,
            ServerId = serverId,
            ServerName = serverName,
            MoneyNum = moneyNum,
        });
    }

    Account NewAccount(string userName, string password)
    {
        Account account = new Account()
        {
            Id = Data.NextId++,
            UserName = userName,
            Password = password,
        };
        Data.Accounts.Add(account);
        return account;
    }

    void SignIn(Account account, string platform, bool guest)
    {
        m_session = account;
        m_sessionGuest = guest;
        LoginSucceeded?.Invoke(new SDKUser()
        {
            UserId = account.Id.ToString(),
            UserName = account.UserName,
            Token = Guid.NewGuid().ToString("N"),
            SDKUserId = "ch" + account.Id,
            SDKUserName = account.UserName,
            Platform = platform,
            Guest = guest,
        });
    }
}
