/// <summary>
/// Event keys of the settings screen, from 6000.
/// </summary>
public enum EVENT_TYPE
{
    UI_SYS_SETTING_SHOW = 6000,
    UI_SYS_SETTING_HIDE = 6001,
}
