/*
 * Turn direction: Left at 0 and Right at 1.
 */
namespace Assets.Logic.Enums
{
    public enum TurnType :int
    {
        Left = 0,
        Right = 1
    }
}
