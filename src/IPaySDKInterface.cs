/// <summary>
/// What the login layer (GameLogin) reports to the game about a payment: the channel billing's
/// answer. PayBase implements it.
/// </summary>
public interface IPaySDKInterface
{
    void PaySuccess();
    void PayFailed(string msg);
}
