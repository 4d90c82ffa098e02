/// <summary>
/// 战斗回合 skillRound=技能动画中
/// </summary>
public enum GameRounds
{
    attackRound,
    skillRound,
}
