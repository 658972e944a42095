/// <summary>
/// Selects a root configuration kind: none, game or editor.
/// </summary>
public enum EGameRootCfgType
{
    None,
    Game,
    Editor,
};
