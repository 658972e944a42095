/*
 * Serializable enums for level progress, usable props and game modes. LinkGameType starts at 1, so
 * Boss is 8.
 */
using UnityEngine;
using System;

[System.Serializable]
public enum LevelState
{
	Lock,
	Unlock,
	Paseed,
}

[System.Serializable]
public enum PropType
{
	None,
	Hint,//hint
	Random,//change
	Boom,
	AddTime,
    ColorHint,
}

public enum LinkGameType
{
    Classic = 1,//经典
    Rebirth,//重生
    MoveUp,
    MoveDown,
    MoveLeft,
    MoveRight,
    Repeat, //多次消除
    Boss, //Boss
}
