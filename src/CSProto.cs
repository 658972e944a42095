using System;
using System.Collections.Generic;
using ProtoBuf;

namespace csproto
{
    #region 常量

    /// <summary>
    /// Protocol constants shared by client and server.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Version of the client-server protocol; the account login request sends the same value.
        /// </summary>
        public const int CS_PROTO_VERSION = 10000;
    }

    /// <summary>
    /// Result codes of the server replies.
    /// </summary>
    public enum RESULT
    {
        SUCCESS = 0,
    }

    #endregion

    #region 消息体

    /// <summary>
    /// Body of a request: the one member set by Construct is the message; the head's command id
    /// tells which.
    /// </summary>
    [ProtoContract]
    public class CSMsgReqBody
    {
        [ProtoMember(1)]
        public CSReqHello Hello { get; set; }

        [ProtoMember(2)]
        public CSReqAccountLogin AccLogin { get; set; }

        [ProtoMember(3)]
        public CSReqPay Pay { get; set; }

        /// <summary>
        /// Sets the member of that request type to a new message and returns its protocol id (also
        /// reached without the csproto namespace imported, as NetSys calls it).
        /// </summary>
        public int Construct(Type type)
        {
            if (type == typeof(CSReqHello))
            {
                Hello = new CSReqHello();
            }
            else if (type == typeof(CSReqAccountLogin))
            {
                AccLogin = new CSReqAccountLogin();
            }
            else if (type == typeof(CSReqPay))
            {
                Pay = new CSReqPay();
            }
            return CSProtoExtension.GetProtocolID(type);
        }
    }

    /// <summary>
    /// Body of a reply: the member of the reply's message is set, the others are null.
    /// </summary>
    [ProtoContract]
    public class CSMsgResBody
    {
        [ProtoMember(1)]
        public CSResHello Hello { get; set; }

        [ProtoMember(2)]
        public CSResAccountLogin AccLogin { get; set; }

        [ProtoMember(3)]
        public CSResPay Pay { get; set; }

        [ProtoMember(4)]
        public CSResBindAccount ResBindAccount { get; set; }
    }

    #endregion

    #region 心跳

    /// <summary>
    /// Heartbeat request.
    /// </summary>
    [ProtoContract]
    public class CSReqHello
    {
        [ProtoMember(1)]
        public uint Reserve { get; set; }
    }

    /// <summary>
    /// Heartbeat reply with the server's clock in Unix seconds (UTC).
    /// </summary>
    [ProtoContract]
    public class CSResHello
    {
        [ProtoMember(1)]
        public uint SvrTime { get; set; }
    }

    #endregion

    #region 登录

    /// <summary>
    /// Account login on the game server with the channel SDK's account and token.
    /// </summary>
    [ProtoContract]
    public class CSReqAccountLogin
    {
        [ProtoMember(1)]
        public int ProtocolVersion { get; set; }

        [ProtoMember(2)]
        public string ClientVersion { get; set; }

        [ProtoMember(3)]
        public string U8Name { get; set; }

        [ProtoMember(4)]
        public string U8ID { get; set; }

        [ProtoMember(5)]
        public string AccessToken { get; set; }

        [ProtoMember(6)]
        public int ChannelID { get; set; }

        [ProtoMember(7)]
        public int AccountType { get; set; }

        [ProtoMember(8)]
        public int LoginType { get; set; }

        /// <summary>
        /// The connect status (ConnectionStatus) of the link the login is sent on.
        /// </summary>
        [ProtoMember(9)]
        public int ReConnection { get; set; }
    }

    /// <summary>
    /// Account login reply with the player of the account.
    /// </summary>
    [ProtoContract]
    public class CSResAccountLogin
    {
        [ProtoMember(1)]
        public uint Result { get; set; }

        [ProtoMember(2)]
        public CSGamePlayer Player { get; set; }
    }

    /// <summary>
    /// The server's player of an account.
    /// </summary>
    [ProtoContract]
    public class CSGamePlayer
    {
        [ProtoMember(1)]
        public uint ID { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }
    }

    /// <summary>
    /// Reply to binding a guest account to a registered one.
    /// </summary>
    [ProtoContract]
    public class CSResBindAccount
    {
        [ProtoMember(1)]
        public uint Result { get; set; }
    }

    #endregion

    #region 支付

    /// <summary>
    /// Asks the server for an order of a product.
    /// </summary>
    [ProtoContract]
    public class CSReqPay
    {
        [ProtoMember(1)]
        public string ProductID { get; set; }

        [ProtoMember(2)]
        public int ProductPrice { get; set; }
    }

    /// <summary>
    /// Pay reply: Result 1 means the order was made and Detail holds it.
    /// </summary>
    [ProtoContract]
    public class CSResPay
    {
        [ProtoMember(1)]
        public uint Result { get; set; }

        [ProtoMember(2)]
        public CSPayInfo Detail { get; set; }
    }

    /// <summary>
    /// The order the billing SDK is asked to pay.
    /// </summary>
    [ProtoContract]
    public class CSPayInfo
    {
        [ProtoMember(1)]
        public uint ProductID { get; set; }

        [ProtoMember(2)]
        public string OrderID { get; set; }

        [ProtoMember(3)]
        public string Extension { get; set; }
    }

    #endregion

    #region 协议号

    /// <summary>
    /// Protocol ids of the messages. They are the command ids of the message heads and the event
    /// keys of the replies, in a range of their own (10000 and up) among the event keys: a request
    /// has an odd id and its reply the even id after it.
    /// </summary>
    public static class CSProtoExtension
    {
        private static readonly Dictionary<Type, int> s_protocolIDs = new Dictionary<Type, int>()
        {
            { typeof(CSReqHello), 10001 },
            { typeof(CSResHello), 10002 },
            { typeof(CSReqAccountLogin), 10003 },
            { typeof(CSResAccountLogin), 10004 },
            { typeof(CSReqPay), 10005 },
            { typeof(CSResPay), 10006 },
            { typeof(CSResBindAccount), 10008 },
        };

        /// <summary>
        /// The protocol id of a message type; throws for a type that is not a message.
        /// </summary>
        public static int GetProtocolID(Type type)
        {
            return s_protocolIDs[type];
        }

        /// <summary>
        /// Sets the body's member of that request type to a new message and returns its protocol id.
        /// </summary>
        public static int Construct(this CSMsgReqBody body, Type type)
        {
            return body.Construct(type);
        }
    }

    #endregion
}
