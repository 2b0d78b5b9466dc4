/*
 * Top-level game screens: title, gameplay, won game and lost game.
 */
namespace Assets.Logic.Enums
{
    public enum GameStateType : int
    {
        Title = 0,
        GamePlay = 1,
        WonGame = 2,
        LostGame = 3
    }

}
