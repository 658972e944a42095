/// <summary>
/// The languages of the game's texts; the columns of the translation table follow this order.
/// </summary>
public enum LANGUAGE
{
    SIMPLIED_CHINESE,
    TRADITIONAL_CHINESE,
    ENGLISN,
}
