/*
 * Title menu entries numbered 0 to 3; None is -1, outside that range.
 */
namespace Assets.Logic.Enums
{
    public enum MenuItemType : int
    {
        None = -1,
        Start = 0,
        Learn = 1,
        Credits = 2,
        Quit = 3
    }

}
