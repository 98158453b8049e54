/*
 * Serializable action and direction enums. Each direction enum ends in Max, whose value equals the
 * count of directions before it; for example, ActionEightDir.Max is 8.
 */
using System;

[Serializable]
public enum ACTION_TYPE
{
    ANIM_SEQUENCE = 0,
    BREAK
}

[Serializable]
public enum ActionEightDir : byte
{
    Front = 0,
    LeftFront,
    Left,
    LeftBack,
    Back,
    RightFront,
    Right,
    RightBack,
    Max,
}

[Serializable]
public enum ActionFourDir : byte
{
    Down,
    Left,
    Right,
    Up,
    Max,
}

[Serializable]
public enum ActionSixDir : byte
{
    LeftFront,
    Left,
    LeftBack,
    RightBack,
    Right,
    RightFront,
    Max,
}

[Serializable]
public enum ActionTwoDir : byte
{
    Left,
    Right,
    Max,
}
