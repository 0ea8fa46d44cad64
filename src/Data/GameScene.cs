/// <summary>
/// Names of the game scenes.
/// </summary>
public static class GameScene
{
    public const string Login = "Login";
    public const string Loading = "Loading";
    public const string LotteryResult = "LotteryResult";
}
