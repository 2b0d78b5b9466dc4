/*
 * Phases within gameplay: playing, converting time to points, won and lost.
 */
namespace Assets.Logic.Enums
{
    public enum GameplayStateType : int
    {
        Playing = 0,
        ConvertTimeToPoints = 1,
        WonGame = 2,
        LostGame = 3
    }

}
