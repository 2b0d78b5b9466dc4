/*
 * Four compass facings, numbered clockwise from north at 0 to west at 3.
 */
namespace Assets.Logic.Enums
{
    public enum FacingType : int
    {
        north = 0,
        east = 1,
        south = 2,
        west = 3
    }

}
