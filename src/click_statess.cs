using System;
/// <summary>
/// Which arrow a FlagSelector button is.
/// </summary>
[Serializable]
public enum click_statess
{
    p_up,
    p_down,
    op_up,
    op_down
}
/// <summary>
/// Where the player's flag is in its out/in animation.
/// </summary>
[Serializable]
public enum click_statess_player
{
    Default,
    up,
    down,
    up_d,
    down_d
}
/// <summary>
/// Where the opponent's flag is in its out/in animation.
/// </summary>
[Serializable]
public enum click_statess_oppont
{
    Default,
    up,
    down,
    up_d,
    down_d
}
